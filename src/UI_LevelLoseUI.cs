/*
 * Shows the lose screen. Show plays the lose sound and shows an interstitial ad. The first time it
 * offers a reward video; once a reward has been taken it shows the game-over panel instead. A
 * completed reward runs GetReward, which subtracts 2 from fireCount and sets the game back to
 * Gaming. It also re-enables the player controller in Wait, shows the HUD again and hides this
 * screen. The main and restart buttons reuse the level-complete screen's handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using AndroidAdMob;

public class UI_LevelLoseUI : Cyvotor_ComponentSingletonObject<UI_LevelLoseUI>
{
    public GameObject watchVideoUI;
    public GameObject gameOverUI;
    public GUI_Button mainButton;
    public GUI_Button restartButton;
    public GUI_Button watchVideoButton;
    public Cyvotor_AudioSetting loseAudio;

    /// <summary>
    /// Becomes true after one reward. From then on Show offers only game over.
    /// </summary>
    bool watchVideo = false;
    // Use this for initialization
    void Start ()
    {
        mainButton.SetNewListener(mainButton_OnClick);
        restartButton.SetNewListener(restartButton_OnClick);
        watchVideoButton.SetNewListener(watchVideoButton_OnClick);
        Hide();
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public override void Show()
    {
        base.Show();
        Cyvotor_AudioManager.inter.Play(loseAudio);
        if (!watchVideo)
        {
            watchVideoUI.SetActive(true);
            gameOverUI.SetActive(false);
        }
        else
        {
            watchVideoUI.SetActive(false);
            gameOverUI.SetActive(true);
        }
        ADManager.ShowInterstitial();
    }

    void mainButton_OnClick(GameObject go)
    {
        UI_LevelCompleteUI.instance.mainButton_OnClick(go);
    }

    void restartButton_OnClick(GameObject go)
    {
        UI_LevelCompleteUI.instance.restartButton_OnClick(go);
    }

    void watchVideoButton_OnClick(GameObject go)
    {
        // Passes RewardedVideo to ADManager as the callback for the reward video.
        ADManager.ShowRewardVideo(RewardedVideo);
    }

    void HandleShowResult(ShowResult result)
    {
        // Failed hides the video button, Finished grants the reward, and Skipped changes nothing.
        switch (result)
        {
            case ShowResult.Failed:
                watchVideoButton.gameObject.SetActive(false);
                break;
            case ShowResult.Finished:
                GetReward();
                break;
            case ShowResult.Skipped:
                break;
        }
    }

    void RewardedVideo()
    {
        GetReward();
        // Removes the handler from AndroidAdMob.Client.OnRewardedVideoAdClosed after granting, so
        // one subscription grants one reward.
        AndroidAdMob.Client.OnRewardedVideoAdClosed -= RewardedVideo;
    }

    void GetReward()
    {
        GameController.instance.gamingData.fireCount -= 2;
        GameController.instance.gameStatus = GameController.GameStatus.Gaming;
        ShootingPlayerController.instance.enabled = true;
        ShootingPlayerController.instance.status = ShootingPlayerController.PlayerStatus.Wait;
        UI_GameUI.instance.Show();
        Hide();
        watchVideo = true;
    }
}
