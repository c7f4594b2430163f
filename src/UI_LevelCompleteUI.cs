/*
 * Shows the result screen after a finished level. Start hides the screen and wires the main,
 * restart and next buttons. Show writes the score against the three-star target and picks the
 * panel for the mode: the star image in level mode, the new-best badge in time race, or the online
 * battle summary. It then shows an interstitial ad and plays the completion sound. The button
 * handlers only load scenes, and UI_LevelLoseUI calls the main and restart handlers directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_LevelCompleteUI : Cyvotor_ComponentSingletonObject<UI_LevelCompleteUI>
{
    public Text scoreText;
    public Image starLevelImage;
    public GUI_Button mainButton;
    public GUI_Button restartButton;
    public GUI_Button nextButton;
    public GameObject gameLevelUI;
    public GameObject newBestScoreUI;
    public GameObject timeRaceUI;
    public GameObject onlineBattleUI;
    public Sprite[] starLevelIcon;
    public Cyvotor_AudioSetting completeAudio;

    // Use this for initialization
    void Start ()
    {
        Hide();
        mainButton.SetNewListener(mainButton_OnClick);
        restartButton.SetNewListener(restartButton_OnClick);
        nextButton.SetNewListener(nextButton_OnClick);
        // The new-best badge starts hidden, and only time race mode turns it on.
        newBestScoreUI.SetActive(false);

    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public override void Show()
    {
        base.Show();
        scoreText.text = GameController.instance.gamingData.gameScore + "/" + GameController.instance.gameLevel.GetStarScore(3);

        switch (GameController.instance.gameLevel.gameMode)
        {
            case ShootingGameMode.GameLevel:
                gameLevelUI.SetActive(true);
                timeRaceUI.SetActive(false);
                onlineBattleUI.SetActive(false);
                restartButton.gameObject.SetActive(true);
                nextButton.gameObject.SetActive(true);
                Debug.Log("Star:" + GameController.instance.gamingData.starLevel);
                // starLevel 1..N selects sprite 0..N-1. A value of 0 or one beyond the array
                // leaves the sprite unchanged.
                int starIndex = GameController.instance.gamingData.starLevel - 1;
                if(starIndex < starLevelIcon.Length && starIndex >= 0)
                {
                    starLevelImage.sprite = starLevelIcon[starIndex];
                }
                break;
            case ShootingGameMode.TimeRace:
                gameLevelUI.SetActive(false);
                timeRaceUI.SetActive(true);
                onlineBattleUI.SetActive(false);
                restartButton.gameObject.SetActive(true);
                nextButton.gameObject.SetActive(false);
                if(GameController.instance.gamingData.isNewBestScore)
                {
                    newBestScoreUI.SetActive(true);
                }
                break;
            case ShootingGameMode.OnlineBattle:
                gameLevelUI.SetActive(false);
                timeRaceUI.SetActive(false);
                onlineBattleUI.SetActive(true);
                restartButton.gameObject.SetActive(false);
                nextButton.gameObject.SetActive(false);
                // The online battle panel works out its summary in its own Show.
                onlineBattleUI.GetComponent<UI_OnlineBattleCompleteUI>().Show();
                break;
        }
        ADManager.ShowInterstitial();
        Cyvotor_AudioManager.inter.Play(completeAudio);
    }

    public void mainButton_OnClick(GameObject go)
    {
        SceneManager.LoadScene("Level");
    }

    public void restartButton_OnClick(GameObject go)
    {
        // Reloads the current level's scene, defaulting to "GrassScene", and leaves
        // GameController.gameLevelPrefab unchanged.
        string sceneName = "GrassScene";
        if (!string.IsNullOrEmpty(GameController.instance.gameLevel.loadSceneName))
        {
            sceneName = GameController.instance.gameLevel.loadSceneName;
        }
        SceneManager.LoadScene(sceneName);
    }

    void nextButton_OnClick(GameObject go)
    {
        GameLevel nextLevel = GameController.instance.gameLevel.GetNextLevel();
        // The next level is stored for the new scene before it loads, with the same "GrassScene"
        // fallback.
        GameController.gameLevelPrefab = nextLevel;
        string sceneName = "GrassScene";
        if (!string.IsNullOrEmpty(nextLevel.loadSceneName))
        {
            sceneName = nextLevel.loadSceneName;
        }
        SceneManager.LoadScene(sceneName);
    }
}
