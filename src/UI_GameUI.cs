/*
 * Drives the in-game HUD. Start subscribes to GameController's wind and score events and to the
 * player's status changes. It also wires the pause and booster buttons and shows the panel for the
 * current mode (level, time race or online battle). In level mode it also places the star markers
 * along the score slider. Update refreshes the aim fill, the score text and the slider every
 * frame. Events drive the short-lived parts: the scope while aiming, the wind arrow on wind
 * changes, and the hit/miss popup on scoring.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameUI : Cyvotor_ComponentSingletonObject<UI_GameUI>
{
    [Header("UIs")]
    public GameObject sniperMirrorUI;
    public GameObject windUI;
    public GameObject gameLevelUI;
    public GameObject timeRaceUI;
    public GameObject onlineBattleUI;
    public GameObject scoreHUDUI;
    public Transform arrowIcon;
    [Header("UIComponent")]
    public Text windText;
    public Text scoreText;
    public Text hitScoreText;

    public Image slider;
    ShootingPlayerController playerController;

    public Slider scoreSlider;
    public Cyvotor_TweenRuntime[] stars;

    [Header("Button")]
    public GUI_Button pauseButton;

    public GUI_Button clearWindButton;
    public GUI_Button maxZoomButton;
    public GUI_Button scoreBounsButton;

    float maxScore = 0;

    public override void Awake()
    {
        SetInstance(this);
    }

    // Use this for initialization
	void Start ()
    {
        GameController.instance.onWindUpdate += OnWindUpdate;
        GameController.instance.onGetScore += OnScoreGet;
        playerController = ShootingPlayerController.instance;
        playerController.onPlayerStatusChange += OnPlayerStatusChange;
        sniperMirrorUI.SetActive(false);

        // The wind panel starts visible only when the level has wind.
        if(GameController.instance.haveWind)
        {
            windUI.SetActive(true);
        }
        else
        {
            windUI.SetActive(false);
        }

        pauseButton.SetNewListener(pauseButton_OnClick);

        clearWindButton.SetNewListener(GameBooster_OnClick);
        maxZoomButton.SetNewListener(GameBooster_OnClick);
        scoreBounsButton.SetNewListener(GameBooster_OnClick);

        switch (GameController.instance.gameLevel.gameMode)
        {
            case ShootingGameMode.GameLevel:
                // maxScore is the three-star score. The slider value and the marker positions are
                // fractions of it.
                maxScore = GameController.instance.gameLevel.GetStarScore(3);
                float width = scoreSlider.GetComponent<RectTransform>().sizeDelta.x;
                for (int i = 0; i < stars.Length; i++)
                {
                    float currentScore = GameController.instance.gameLevel.GetStarScore(i + 1);
                    float starRatio = currentScore / maxScore;
                    // Each marker's x is its star score's share of the three-star score, spread
                    // across the slider width and centred on it; y is fixed at 40. Example: width
                    // 400 and star score 500 of 1000 give 0.5*400 - 200 = 0, the slider's middle.
                    stars[i].transform.localPosition = new Vector3(starRatio * width - width*0.5f, 40, 0);
                }
                gameLevelUI.SetActive(true);
                timeRaceUI.SetActive(false);
                onlineBattleUI.SetActive(false);
                pauseButton.gameObject.SetActive(true);
                break;
            case ShootingGameMode.TimeRace:
                gameLevelUI.SetActive(false);
                timeRaceUI.SetActive(true);
                onlineBattleUI.SetActive(false);
                pauseButton.gameObject.SetActive(true);
                break;
            case ShootingGameMode.OnlineBattle:
                gameLevelUI.SetActive(false);
                timeRaceUI.SetActive(false);
                onlineBattleUI.SetActive(true);
                pauseButton.gameObject.SetActive(false);
                break;
        }
        // The hit popup stays hidden until the first OnScoreGet.
        scoreHUDUI.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (slider.gameObject.activeSelf)
        {
            // The aim fill is only updated while its image is active.
            slider.fillAmount = playerController.getAimValue;
        }
        float score = GameController.instance.gamingData.gameScore;
        // Shows the current score against the three-star target, for example "750/1000".
        scoreText.text = score.ToString() + "/"+ GameController.instance.gameLevel.GetStarScore(3); 
        scoreSlider.value = score / maxScore;
        
	}

    void pauseButton_OnClick(GameObject go)
    {
        UI_PauseUI.instance.Show();
    }

    void OnPlayerStatusChange(ShootingPlayerController.PlayerStatus changeStatus)
    {
        if(changeStatus == ShootingPlayerController.PlayerStatus.Aim)
        {
            // The scope appears on Aim unless the current player is the online opponent. With no
            // online player it always appears.
            if(GameController.instance.gamingData.currentPlayer != GameController.onlinePlayer || GameController.onlinePlayer == null)
            {
                 sniperMirrorUI.SetActive(true);
            }
        }
        else
        {
            sniperMirrorUI.SetActive(false);
        }
    }

    void OnWindUpdate(Vector3 dir, float intensity)
    {
        // Vector3.Angle is unsigned (0 to 180), so the sign comes from dir.x. Example: dir (1,0,0)
        // gives 90, flipped to -90, turning the arrow clockwise toward the right.
        float angle = Vector3.Angle(Vector3.up, dir);
        angle = dir.x > 0 ? -angle : angle;
        arrowIcon.transform.localEulerAngles = new Vector3(0, 0, angle);

        windText.text = intensity.ToString("0.00");
        // Every wind update shows the panel and replays its tween, even after ClearWind hid it.
        windUI.SetActive(true);
        windUI.GetComponent<Cyvotor_TweenRuntime>().Play();
    }

    //BoosterButton
    void GameBooster_OnClick(GameObject go)
    {
        UI_GameUI_GameBoosterUI boosterUI = go.GetComponent<UI_GameUI_GameBoosterUI>();
        // UseBooster returns false when the booster is spent or was never available. Only
        // ClearWind changes the HUD here; the other types just rely on the flags UseBooster sets.
        if(boosterUI.UseBooster())
        {
            switch (boosterUI.booster.type)
            {
                case ShootingGameBooster.BoosterType.ClearWind:
                    windUI.SetActive(false);
                    break;
                case ShootingGameBooster.BoosterType.MaxZoom:
                    break;
                case ShootingGameBooster.BoosterType.ScoreBouns:
                    break;
            }
        }
    }

    void OnScoreGet(int score)
    {
        // A positive score shows as "X" plus the score; zero or below shows "MISS".
        if(score > 0)
        {
            hitScoreText.text = "X" + score.ToString();
        }
        else
        {
            hitScoreText.text = "MISS";
        }
        scoreHUDUI.SetActive(true);
        scoreHUDUI.GetComponent<Cyvotor_TweenRuntime>().Play();
    }
}
