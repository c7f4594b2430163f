/*
 * Runs one shooting match. Awake spawns the player and target from the level, Update moves from
 * Wait to Gaming and tracks the time limit, and NextRound, called after each shot, decides whether
 * the level ends. Fired adds each hit's ring score, and OnFire counts shots against the bullet
 * limit. SetStatus pays gold and saves stars and best score before it raises onGameStatusChange.
 * In OnlineBattle mode the local and online players take turns, and GameController resolves each
 * round, ends the match early once the result is certain, and marks the winner.
 */
using UnityEngine;

public class GameController : Cyvotor_ComponentSingletonObject<GameController>
{
    #region Event
    public delegate void OnWindUpdate(Vector3 dir, float intensity);
    public OnWindUpdate onWindUpdate;

    public delegate void OnGameStatusChange(GameStatus changeStatus);
    public OnGameStatusChange onGameStatusChange;

    public delegate void OnGetScore(int getScore);
    public OnGetScore onGetScore;

    public delegate void OnOnlieBattleRoundUpdate(int round);
    public OnOnlieBattleRoundUpdate onOnlineBattleRoundUpdate;
    #endregion

    /// <summary>
    /// Static, so both are set from outside before a battle; OnlineBattle logic reads them without
    /// null checks.
    /// </summary>
    public static ShootingPlayer mPlayer;
    public static ShootingPlayer onlinePlayer;

    /// <summary>
    /// When set, this static level replaces the one assigned in the inspector.
    /// </summary>
    public static GameLevel gameLevelPrefab;

    public static ShootingGunController gunPrefab;

    public static ShootingBullet bulletPrefab;

    public static ShootingSniperMirror sniperMirrorPrefab;

    public enum GameStatus { Wait, Gaming, LevelComplete, LevelLose };
    public GameStatus gameStatus = GameStatus.Wait;

    public ShootingPlayerController playerController;

    public GameLevel gameLevel;

    private GamingData m_gamingData = new GamingData();
    public GamingData gamingData { get { return m_gamingData; } }

    public bool haveWind
    {
        get
        {
            if (gameLevel.haveWind && _gameWind != null)
                return true;
            return false;
        }
    }

    private ShootingWind _gameWind;
    public ShootingWind gameWind
    {
        get { return _gameWind; }
        set { _gameWind = value; }
    }

    private ShootingTargetSetting m_targetSetting;
    public ShootingTargetSetting targetSetting { get { return m_targetSetting; } }

    public override void Awake()
    {

        // Registered first so other objects can reach the instance while the rest of Awake runs.
        SetInstance(this);

        if (playerController != null)
        {
            var player = Instantiate(playerController.gameObject, null);
            player.transform.position = new Vector3(0f, 1.37f, -0.16f);
            playerController = player.GetComponent<ShootingPlayerController>();
            // Each shot raises onFire, which increments fireCount; NextRound compares fireCount
            // with bulletLimit.
            playerController.onFire += OnFire;
        }

        if (gameLevelPrefab != null)
        {
            gameLevel = gameLevelPrefab;
        }

        if (gameLevel == null)
        {
            // Without a level, Awake stops here: no target is spawned and playerController.Init is
            // not called.
            return;
        }

        gameLevel.LoadData();

        if (gameLevel.targetSetting != null)
        {
            var target = Instantiate(gameLevel.targetSetting.gameObject, null);
            // The target is placed at half of targetDistance along the z axis.
            target.transform.position = new Vector3(0f, 0f, gameLevel.targetDistance * 0.5f);
            m_targetSetting = target.GetComponent<ShootingTargetSetting>();
        }

        switch (gameLevel.gameMode)
        {
            case ShootingGameMode.GameLevel:
                break;
            case ShootingGameMode.TimeRace:
                break;
            case ShootingGameMode.OnlineBattle:
                // currentPlayer is still null here, so this call makes the local player shoot
                // first.
                ChangeOnlineBattlePlayer();
                break;
        }

        playerController.Init();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        switch (gameStatus)
        {
            // Wait lasts a single frame: the first Update records the start time through SetStatus
            // and then rolls the first wind.
            case GameStatus.Wait:

                SetStatus(GameStatus.Gaming);
                UpdateWind();

                break;

            case GameStatus.Gaming:

                switch (gameLevel.gameMode)
                {
                    case ShootingGameMode.GameLevel:
                        break;
                    case ShootingGameMode.TimeRace:

                        // Elapsed time since SetStatus(Gaming); when gameTimeLeft drops to zero or
                        // below, the level completes and player input is disabled.
                        gamingData.gameTimeFloat = Time.time - gamingData.gamingStartTime;

                        if (gamingData.gameTimeLeft <= 0)
                        {
                            SetStatus(GameStatus.LevelComplete);
                            playerController.enabled = false;
                        }
                        break;
                    case ShootingGameMode.OnlineBattle:
                        break;
                }
                break;
        }
    }

    void SetStatus(GameStatus setStatus)
    {

        switch (setStatus)
        {
            case GameStatus.Gaming:

                gamingData.gamingStartTime = Time.time;

                break;

            case GameStatus.LevelComplete:

                // Star thresholds are checked from 3 down, and the first one reached wins. For
                // example, with thresholds 50/70/90 a score of 75 gives 2 stars and 200 gold.
                // Below the 1-star score, starLevel and bounsGold keep their earlier values.
                switch (gameLevel.gameMode)
                {
                    case ShootingGameMode.GameLevel:

                        if (gamingData.gameScore >= gameLevel.GetStarScore(3))
                        {
                            gamingData.bounsGold = 300;
                            gamingData.starLevel = 3;
                        }
                        else
                        if (gamingData.gameScore >= gameLevel.GetStarScore(2))
                        {
                            gamingData.bounsGold = 200;
                            gamingData.starLevel = 2;
                        }
                        else
                        if (gamingData.gameScore >= gameLevel.GetStarScore(1))
                        {
                            gamingData.bounsGold = 100;
                            gamingData.starLevel = 1;
                        }

                        gameLevel.SetStar(gamingData.starLevel);

                        gameLevel.UnlockNextLevel();

                        break;

                    case ShootingGameMode.TimeRace:

                        // TimeRace pays twice the score, e.g. 40 points gives 80 gold.
                        gamingData.bounsGold = gamingData.gameScore * 2;

                        break;

                    case ShootingGameMode.OnlineBattle:

                        // Both players winning means a draw and 0 gold; only the local player
                        // winning pays +goldLimit; a loss subtracts goldLimit.
                        if (mPlayer.isWin)
                        {
                            if (onlinePlayer.isWin)
                                gamingData.bounsGold = 0;
                            else
                                gamingData.bounsGold = gameLevel.goldLimit;
                        }
                        else
                        {
                            gamingData.bounsGold = -gameLevel.goldLimit;
                        }

                        break;
                }

                // Gold is added to the player's stored total, and in OnlineBattle it can go down.
                PlayerDataManager.inter.gold += gamingData.bounsGold;

                gamingData.isNewBestScore = gameLevel.SetBestScore(gamingData.gameScore);

                break;
        }

        // The status is stored and the event raised only after the gold and score work above, so
        // listeners see final gamingData. LevelLose has no case above, so it is only stored and
        // announced.
        gameStatus = setStatus;
        if (onGameStatusChange != null)
        {
            onGameStatusChange(setStatus);
        }
    }

    public void NextRound()
    {
        switch (gameLevel.gameMode)
        {
            case ShootingGameMode.GameLevel:

                // Out of bullets: the level completes if the 1-star score was reached and is lost
                // otherwise. Reaching the 3-star score ends it early; otherwise a new wind is
                // rolled. roundCount increases in every case.
                if (gamingData.fireCount >= gameLevel.bulletLimit)
                {
                    if (gamingData.gameScore >= gameLevel.GetStarScore(1))
                        SetStatus(GameStatus.LevelComplete);
                    else
                        SetStatus(GameStatus.LevelLose);

                    playerController.enabled = false;
                }
                else
                if (gamingData.gameScore >= gameLevel.GetStarScore(3))
                {
                    SetStatus(GameStatus.LevelComplete);
                    playerController.enabled = false;
                }
                else
                {
                    UpdateWind();
                }

                gamingData.roundCount++;

                break;

            case ShootingGameMode.TimeRace:


                // TimeRace ends here only on the bullet limit; running out of time is handled in
                // Update.
                if (gamingData.fireCount >= gameLevel.bulletLimit)
                {
                    SetStatus(GameStatus.LevelComplete);
                    playerController.enabled = false;
                }
                else
                {
                    UpdateWind();
                }

                gamingData.roundCount++;

                break;
            case ShootingGameMode.OnlineBattle:

                // Each call hands the turn to the other player with a new wind. setFireCount and
                // setID make a round resolve on every fourth call: calls 1 to 4 give setFireCount
                // 1, then setID 1, then setFireCount 1, then a resolve. So each player shoots
                // twice per round.
                UpdateWind();

                ChangeOnlineBattlePlayer();

                if (gamingData.setFireCount >= 1)
                {
                    gamingData.setFireCount = 0;
                    if (gamingData.setID >= 1)
                    {
                        gamingData.setID = 0;

                        int playerScore = mPlayer.GetRoundData(gamingData.roundCount).score;
                        int otherScore = onlinePlayer.GetRoundData(gamingData.roundCount).score;

                        // Higher score wins the round, and a tie marks the round as won for both
                        // players.
                        if (playerScore > otherScore)
                        {
                            mPlayer.SetRoundWin(gamingData.roundCount);
                        }
                        else if (playerScore < otherScore)
                        {
                            onlinePlayer.SetRoundWin(gamingData.roundCount);
                        }
                        else
                        {
                            mPlayer.SetRoundWin(gamingData.roundCount);
                            onlinePlayer.SetRoundWin(gamingData.roundCount);
                        }

                        // roundCount 2 is the third and last round; HavePlayerWin can end the
                        // match sooner. roundCount stops at 2, and the event passes the round just
                        // resolved.
                        if (gamingData.roundCount >= 2 || HavePlayerWin())
                        {
                            SetPlayerWin();

                            SetStatus(GameStatus.LevelComplete);
                            playerController.enabled = false;
                        }

                        if (onOnlineBattleRoundUpdate != null)
                        {
                            onOnlineBattleRoundUpdate(gamingData.roundCount);
                        }

                        if (gamingData.roundCount < 2)
                            gamingData.roundCount++;
                    }
                    else
                    {
                        gamingData.setID++;
                    }
                }
                else
                {
                    gamingData.setFireCount++;
                }

                break;
        }
    }

    /// <summary>
    /// Counts round wins over rounds 0 to 2; 2 - roundCount is the number of rounds still to play.
    /// Returns true when the trailing player cannot catch up even by winning all of them. For
    /// example, after round 1 (roundCount 1) a 2-0 lead gives 0 + 1 &lt; 2, so the match ends.
    /// </summary>
    private bool HavePlayerWin()
    {
        int playerWin = 0;
        int otherWin = 0;

        for (int i = 0; i < 3; i++)
        {
            if (mPlayer.GetRoundWin(i))
                playerWin++;
            if (onlinePlayer.GetRoundWin(i))
                otherWin++;
        }

        if (playerWin + (2 - gamingData.roundCount) < otherWin)
            return true;
        if (otherWin + (2 - gamingData.roundCount) < playerWin)
            return true;

        return false;
    }

    private void SetPlayerWin()
    {
        int playerWin = 0;
        int otherWin = 0;

        for (int i = 0; i < 3; i++)
        {
            if (mPlayer.GetRoundWin(i))
                playerWin++;
            if (onlinePlayer.GetRoundWin(i))
                otherWin++;
        }

        // An equal count marks both players as winners, which SetStatus treats as a draw worth 0
        // gold.
        if (playerWin > otherWin)
            mPlayer.isWin = true;
        if (playerWin < otherWin)
            onlinePlayer.isWin = true;

        if (playerWin == otherWin)
        {
            mPlayer.isWin = true;
            onlinePlayer.isWin = true;
        }
    }

    public void ChangeOnlineBattlePlayer()
    {
        // The first call picks the local player, and each later call toggles between the two. On
        // the online player's turn the controller singleton aims automatically.
        if (gamingData.currentPlayer == null)
            gamingData.currentPlayer = mPlayer;
        else
            gamingData.currentPlayer = gamingData.currentPlayer == mPlayer ? onlinePlayer : mPlayer;

        if (gamingData.currentPlayer == onlinePlayer)
        {
            Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance.AIAim();
        }
    }

    public void UpdateWind()
    {
        // A level without wind keeps whatever _gameWind already holds. With useClearWind the wind
        // is cleared and no event is raised, so haveWind reads false.
        if (!gameLevel.haveWind)
            return;

        if (gamingData.useClearWind)
        {
            _gameWind = null;
            return;
        }

        _gameWind = new ShootingWind();

        // Random direction in the x-y plane, normalized to unit length, with an intensity inside
        // the level's min-max range.
        _gameWind.direction = new Vector3(
            Random.Range(-1f, 1f),
            Random.Range(-1f, 1f),
            0).normalized;

        _gameWind.intensity = Random.Range(
            gameLevel.minWindIntensity,
            gameLevel.maxWindIntensity);

        if (onWindUpdate != null)
        {
            onWindUpdate(gameWind.direction, gameWind.intensity);
        }
    }

    void OnFire(FireData fireData)
    {
        m_gamingData.fireCount++;
    }

    public void Fired(FireData data)
    {
        // The doubled ring value goes to the score and also to onGetScore listeners.
        if (m_gamingData.useScoreBouns)
            data.ring *= 2;

        switch (gameLevel.gameMode)
        {
            case ShootingGameMode.GameLevel:
            case ShootingGameMode.TimeRace:

                m_gamingData.gameScore += data.ring;

                break;

            case ShootingGameMode.OnlineBattle:

                // In OnlineBattle the hit counts for whichever player's turn it is, under the
                // current roundCount.
                gamingData.currentPlayer.SetRoundScore(gamingData.roundCount, data.ring);

                break;
        }

        if (onGetScore != null)
        {
            onGetScore(data.ring);
        }
    }
}
