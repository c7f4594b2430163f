/*
 * Runs once at startup, then moves on to the "Level" scene. Before that it keeps the screen awake,
 * scales down large displays, starts analytics, raises the frame-rate cap, and initializes the
 * time, player-data and ad managers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_InitScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Screens wider than 1080 px render fullscreen at 60% of their size. For example,
        // 1440×2560 becomes 864×1536.
        if (Screen.width > 1080)
        {
            Screen.SetResolution((int)(Screen.width * 0.6f), (int)(Screen.height * 0.6f), true);
        }

        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "Google Play");

        Application.targetFrameRate = 300;
        TimeManager.inter.Init();
        PlayerDataManager.inter.Init();
        ADManager.inter.Init();

        SceneManager.LoadScene("Level");
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
