/*
 * Checks the time race and the online duel from the menu, using the commands of the Play base.
 * Text reads one value out of the screen dump by its path. The race tests fire real shots and wait
 * on the clock. The duel tests either play whole matches against the computer or drive turns with
 * Turn, which scores a chosen ring and passes the turn the way a landed bullet and the reload do.
 * This lets round scores, trophies, the end of the match and its gold be checked with exact
 * numbers, and SeeDuelEnd then reads the result screen and the menu gold.
 */
using System.Collections.Generic;
using System.Linq;
using SA.Android.GMS.Auth;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceAndDuelTests : Play
{
    /// <summary>
    /// These are path prefixes as they appear in the screen dump, one for each list item or result
    /// panel the tests read.
    /// </summary>
    const string RaceItem = "Canvas/TimeRaceListUI/itemRoot/UI_TimeRace_ItemUI(Clone)/";
    const string DuelItem = "Canvas/OnlineBattleListUI/itemRoot/UI_OnlineBattle_ItemUI(Clone)/";
    const string Match = "Canvas/OnlineBattleListUI/matchUI/";
    const string Duel = "Canvas/LevelCompleteUI/onlineBattleUI/";

    /// <summary>
    /// Returns the text after "path: " on the first screen line that starts with it, or null when
    /// no such line exists. For example, the line "Canvas/GameUI/timeRaceUI/bulletText: 30" read
    /// with that path gives "30".
    /// </summary>
    static string Text(string path)
    {
        string line = Screen().Split('\n').FirstOrDefault(l => l.StartsWith(path + ": "));
        return line?.Substring(path.Length + 2);
    }

    /// <summary>
    /// GameController.instance is looked up on each read because a scene load replaces it.
    /// </summary>
    static GamingData Data => GameController.instance.gamingData;

    /// <summary>
    /// Unlike the campaign's Shot, there is no trailing wait here, so callers add their own.
    /// </summary>
    static readonly string[] Shot = { "press", "wait 1.5", "release" };

    [Fact]
    public void TimeRaceListShowsEveryLevelWithItsOwnBestAndLoadsOnlyUnlockedOnes()
    {
        // A campaign level's best is stored apart from the race level at the same place in its manager.
        Scenes.campaign.GetGroup(0).GetLevel(0).SetBestScore(36);
        Run("click TimeRace", "wait 0.1");
        string screen = Screen();
        Assert.Contains(RaceItem + "levelName: Race 1", screen);
        Assert.Contains(RaceItem + "unlockUI/bestScore: 0", screen);
        Assert.Contains(RaceItem + "levelName: Race 2", screen);
        Assert.Contains(RaceItem + "lockUI/lockText: Stage:2", screen);
        var items = Object.FindObjectsOfType<UI_TimeRace_ItemUI>();
        // The open item has no material and the locked one uses Gray.
        Assert.Equal(new[] { "", "Gray" }, items.Select(i => i.GetComponent<Image>().material?.name ?? ""));

        // Clicking the locked second item keeps the menu scene.
        Run("click UI_TimeRace_ItemUI(Clone) 2", "wait 0.5");
        Assert.Contains("scene: Level", Screen());

        Run("click UI_TimeRace_ItemUI(Clone)", "wait 0.1");
        Assert.Contains("scene: GrassScene", Screen());
        Assert.Equal(ShootingGameMode.TimeRace, GameController.instance.gameLevel.gameMode);
        // A race starts with 60 seconds and 30 bullets.
        Assert.Equal("60", Text("Canvas/GameUI/timeRaceUI/timeLeftText"));
        Assert.Equal("30", Text("Canvas/GameUI/timeRaceUI/bulletText"));
    }

    [Fact]
    public void TimeRaceAddsEveryShotEndsAfterSixtySecondsAndStoresTheBest()
    {
        Run("click TimeRace", "wait 0.1", "click UI_TimeRace_ItemUI(Clone)", "wait 0.5");
        Run(Shot);
        Run("wait 5");
        Run(Shot);
        Run("wait 5");
        Assert.Equal("X12", Text("Canvas/GameUI/scoreHUDUI/hitScoreText"));
        Assert.Equal("28", Text("Canvas/GameUI/timeRaceUI/bulletText"));
        // In a race every shot adds to the score: two centre hits make 24, and two of the 30
        // bullets are gone.
        Assert.Equal(24, Data.gameScore);
        int left = int.Parse(Text("Canvas/GameUI/timeRaceUI/timeLeftText"));
        Assert.InRange(left, 45, 58);

        // One second before time runs out the race is still going. Three more seconds are enough
        // to end it.
        Run("wait " + (left - 1));
        Assert.Equal(GameController.GameStatus.Gaming, GameController.instance.gameStatus);
        Run("wait 3");
        // Time-up stops the player, so no later shot can end the race again or add to its score.
        Assert.False(ShootingPlayerController.instance.enabled);
        string screen = Screen();
        Assert.Contains("Canvas/LevelCompleteUI/newBestScoreUI/Text: NEW BEST SCORE!", screen);
        Assert.Contains("Canvas/LevelCompleteUI/timeRaceUI/bestScoreText: 24", screen);
        // The race pays twice the score in gold, so 24 pays 48. The next test's single hit of 12
        // pays 24.
        Assert.Contains("Canvas/LevelCompleteUI/bounsGoldText: 48", screen);

        Run("click mainButton", "wait 0.1", "click TimeRace", "wait 0.1");
        screen = Screen();
        Assert.Contains("Canvas/MainTopUI/goldText: 48", screen);
        Assert.Contains(RaceItem + "unlockUI/bestScore: 24", screen);
    }

    [Fact]
    public void TimeRaceEndsWhenTheBulletsRunOut()
    {
        Run("click TimeRace", "wait 0.1", "click UI_TimeRace_ItemUI(Clone)", "wait 0.5");
        // With 29 shots already counted, the next shot uses the 30th bullet and ends the race long
        // before the clock does.
        Data.fireCount = 29;
        Run(Shot);
        Run("wait 8");
        Assert.Equal(GameController.GameStatus.LevelComplete, GameController.instance.gameStatus);
        Assert.True(Data.gameTimeLeft > 50);
        Assert.Contains("Canvas/LevelCompleteUI/bounsGoldText: 24", Screen());
    }

    [Fact]
    public void DuelListMatchesAnOpponentThenLoadsTheStage()
    {
        Run("click OnlineBattle", "wait 0.1");
        string screen = Screen();
        Assert.Contains(DuelItem + "levelName: Duel 1", screen);
        Assert.Contains(DuelItem + "unlockUI/bestScore: 100", screen);
        Assert.Contains(DuelItem + "levelName: Duel 2", screen);
        Assert.Contains(DuelItem + "lockUI/lockText: Stage:3", screen);

        // With no network the duel does not start, and a message is logged. With a network, the
        // locked second item opens no match panel.
        Run("offline", "click UI_OnlineBattle_ItemUI(Clone)", "wait 0.5");
        Assert.Contains("The network is not available", log.ToString());
        Run("online", "click UI_OnlineBattle_ItemUI(Clone) 2", "wait 0.5");
        Assert.Null(Text(Match + "battleDeposit"));

        // Cancelling the connection returns to the menu without a match panel.
        Run("click UI_OnlineBattle_ItemUI(Clone)", "wait 0.5", "click cancelConnectButton", "wait 7");
        Assert.Contains("scene: Level", Screen());
        Assert.DoesNotContain(Match, Screen());

        Run("click UI_OnlineBattle_ItemUI(Clone)", "wait 0.1");
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
        // While matching, the panel shows the 100 deposit and an empty opponent name until an
        // opponent is found.
        Assert.Equal("100", Text(Match + "battleDeposit"));
        Assert.Equal("", Text(Match + "onlinePlayerName"));
        string name = Text(Match + "mPlayerName");
        Assert.NotEmpty(name);
        // The wait is measured in 0.1 s steps, and the opponent appears between about 2 and 5
        // seconds.
        float waited = 0;
        while (Text(Match + "onlinePlayerName") == "")
        {
            Run("wait 0.1");
            waited += 0.1f;
        }
        Assert.InRange(waited, 1.9f, 5.1f);
        string opponent = Text(Match + "onlinePlayerName");
        Run("wait 1.1");
        Assert.Contains("scene: GrassScene", Screen());
        // Both names carry into the game HUD, and the level's gold limit equals the deposit.
        Assert.Equal(name, Text("Canvas/GameUI/onlineBattleUI/mPlayerUI/playerNameText"));
        Assert.Equal(opponent, Text("Canvas/GameUI/onlineBattleUI/onlinePlayerUI/playerNameText"));
        Assert.Equal(100, GameController.instance.gameLevel.goldLimit);
    }

    void StartDuel()
    {
        // 6.2 s covers the longest matching wait plus the stage load.
        Run("click OnlineBattle", "wait 0.1", "click UI_OnlineBattle_ItemUI(Clone)", "wait 6.2");
        Assert.Contains("scene: GrassScene", Screen());
    }

    [Fact]
    public void DuelTakesTurnsWithTheComputerUntilTheMatchIsDecided()
    {
        StartDuel();
        var controller = ShootingPlayerController.instance;
        // Each score is recorded with whether it was this side's turn. The time from Aim to Fire
        // is recorded for the computer's shots only.
        var shots = new List<(bool mine, int ring)>();
        var aimTimes = new List<float>();
        float aimStart = 0;
        GameController.instance.onGetScore += ring => shots.Add((Data.currentPlayer == GameController.mPlayer, ring));
        controller.onPlayerStatusChange += status =>
        {
            if (Data.currentPlayer != GameController.onlinePlayer)
                return;
            if (status == ShootingPlayerController.PlayerStatus.Aim)
                aimStart = Time.time;
            if (status == ShootingPlayerController.PlayerStatus.Fire)
                aimTimes.Add(Time.time - aimStart);
        };
        // The loop runs at most 600 half-second steps and fires only on this side's turn once the
        // player is back in Wait.
        for (int i = 0; i < 600 && GameController.instance.gameStatus == GameController.GameStatus.Gaming; i++)
        {
            if (Data.currentPlayer == GameController.mPlayer && controller.status == ShootingPlayerController.PlayerStatus.Wait)
                Run(Shot);
            Run("wait 0.5");
        }
        Run("wait 1.5");

        // A round is two shots each, taken in turn starting with this side. A match therefore
        // lasts two or three rounds, 8 to 12 shots.
        Assert.InRange(shots.Count, 8, 12);
        Assert.Equal(0, shots.Count % 4);
        for (int i = 0; i < shots.Count; i++)
            Assert.Equal(i % 2 == 0, shots[i].mine);
        // The computer only scores rings of 7, 8, 9, 10 or 12, and it aims for 2 to about 7
        // seconds.
        Assert.All(shots.Where(s => !s.mine), s => Assert.Contains(s.ring, new[] { 7, 8, 9, 10, 12 }));
        Assert.Equal(shots.Count / 2, aimTimes.Count);
        Assert.All(aimTimes, t => Assert.InRange(t, 2f, 7.1f));

        int mine = 0, theirs = 0;
        for (int round = 0; round < shots.Count / 4; round++)
        {
            // A round's score is the sum of each side's two rings, and a tie gives both sides the
            // round. For example, 12, 7, 12, 7 makes 24 against 14, a round for this side.
            int a = shots[4 * round].ring + shots[4 * round + 2].ring, b = shots[4 * round + 1].ring + shots[4 * round + 3].ring;
            mine += a >= b ? 1 : 0;
            theirs += b >= a ? 1 : 0;
        }
        string title = mine > theirs ? "YOU WIN!" : mine < theirs ? "YOU LOSE!" : "LEVEL THE SCORE";
        // The winner gains the 100 deposit, the loser loses it, and a draw pays nothing.
        int gold = mine > theirs ? 100 : mine < theirs ? -100 : 0;
        string screen = Screen();
        Assert.Contains(Duel + "titleText: " + title, screen);
        Assert.Contains(Duel + "scoreText: " + mine + ":" + theirs, screen);
        Assert.Contains("Canvas/LevelCompleteUI/bounsGoldText: " + gold, screen);
        Run("click mainButton", "wait 0.1");
        Assert.Contains("Canvas/MainTopUI/goldText: " + gold, Screen());
    }

    [Fact]
    public void TheComputerMissesWhenNoTargetHasTheRingItDrew()
    {
        StartDuel();
        foreach (var target in GameController.instance.targetSetting.GetComponentsInChildren<ShootingTarget>())
            Build.Set(target, "ringDatas", new List<ShootingTarget.RingData>());
        var rings = new List<int>();
        GameController.instance.onGetScore += ring => rings.Add(ring);
        Run(Shot);
        Run("wait 20");
        Assert.Equal(new[] { 0, 0 }, rings);
        // After both misses the turn is back with this side, waiting for input.
        Assert.Same(GameController.mPlayer, Data.currentPlayer);
        Assert.Equal(ShootingPlayerController.PlayerStatus.Wait, ShootingPlayerController.instance.status);
    }

    /// <summary>The current player's shot scores ring and the turn passes, as a landed bullet and the reload do.</summary>
    static void Turn(params int[] rings)
    {
        foreach (int ring in rings)
        {
            // Fired scores the ring for the current player, and NextRound then passes the turn.
            GameController.instance.Fired(new FireData { ring = ring });
            GameController.instance.NextRound();
        }
    }

    static bool Trophy(string side, int round)
    {
        // The in-game HUD copy is picked by its grandparent being GameUI, which keeps it apart
        // from the result screen's copies. A yellow trophy marks a round won.
        var ui = Object.FindObjectsOfType<UI_GameUI_OnlineBattlePlayerUI>().First(u => u.name == side && u.transform.parent.parent.name == "GameUI");
        return ui.trophys[round].color == Color.yellow;
    }

    [Fact]
    public void DuelTurnsAlternateAndARoundIsTwoShotsEach()
    {
        StartDuel();
        ShootingPlayer me = GameController.mPlayer, other = GameController.onlinePlayer;
        Assert.Same(me, Data.currentPlayer);
        Turn(10);
        Assert.Same(other, Data.currentPlayer);
        // setID counts the shots taken within a round: 0 after this side's first shot, 1 after the
        // opponent's. After the fourth shot it goes back to 0 and roundCount goes up to 1.
        Assert.Equal(0, Data.setID);
        Turn(8);
        Assert.Same(me, Data.currentPlayer);
        Assert.Equal(1, Data.setID);
        Turn(10);
        Assert.Same(other, Data.currentPlayer);
        Assert.False(me.GetRoundWin(0) || other.GetRoundWin(0));
        Turn(9);
        Assert.Same(me, Data.currentPlayer);
        Assert.Equal((0, 1), (Data.setID, Data.roundCount));
        // Round 0 is 10 + 10 = 20 against 8 + 9 = 17, so only this side takes it.
        Assert.Equal((20, 17), (me.GetRoundData(0).score, other.GetRoundData(0).score));
        Assert.True(me.GetRoundWin(0) && Trophy("mPlayerUI", 0));
        Assert.False(other.GetRoundWin(0) || Trophy("onlinePlayerUI", 0));

        Turn(9, 9, 9, 9);
        // A tied round of 18 each gives both sides the round and a trophy. At 2:1 after two rounds
        // play goes on, because a third round can still change the result.
        Assert.True(me.GetRoundWin(1) && other.GetRoundWin(1));
        Assert.True(Trophy("mPlayerUI", 1) && Trophy("onlinePlayerUI", 1));
        Assert.Equal(2, Data.roundCount);
        Assert.Equal(GameController.GameStatus.Gaming, GameController.instance.gameStatus);
    }

    /// <summary>The complete screen a second after the duel ends, then the gold on the menu.</summary>
    static void SeeDuelEnd(string title, string score, string gold, string goldAfter)
    {
        // A second is enough for the result screen to appear. The menu then shows the stored gold
        // after the match.
        Run("wait 1.1");
        Assert.Equal(title, Text(Duel + "titleText"));
        Assert.Equal(score, Text(Duel + "scoreText"));
        Assert.Equal(gold, Text("Canvas/LevelCompleteUI/bounsGoldText"));
        Run("click mainButton", "wait 0.1");
        Assert.Equal(goldAfter, Text("Canvas/MainTopUI/goldText"));
    }

    [Fact]
    public void ADuelEndsOnceDecidedAndTheWinnerTakesTheDeposit()
    {
        StartDuel();
        // Two rounds of 24 against 14 make 2:0. The match ends and the player is turned off.
        Turn(12, 7, 12, 7);
        Turn(12, 7, 12, 7);
        Assert.Equal(GameController.GameStatus.LevelComplete, GameController.instance.gameStatus);
        Assert.False(ShootingPlayerController.instance.enabled);
        SeeDuelEnd("YOU WIN!", "2:0", "100", "100");

        // The second duel runs on the same saved progress, so losing 100 takes the menu gold from
        // 100 back to 0.
        StartDuel();
        Turn(7, 8, 7, 8);
        Turn(12, 7, 12, 7);
        Assert.Equal(GameController.GameStatus.Gaming, GameController.instance.gameStatus);
        // After 1:1 the third round is 19 against 20, so the match ends 1:2.
        Turn(10, 10, 9, 10);
        Assert.Equal(GameController.GameStatus.LevelComplete, GameController.instance.gameStatus);
        SeeDuelEnd("YOU LOSE!", "1:2", "-100", "0");
    }

    [Fact]
    public void ADrawnDuelPaysNothing()
    {
        StartDuel();
        // A tie gives both sides round 0, and then each side wins one more round, ending 2:2.
        Turn(9, 9, 9, 9);
        Turn(12, 7, 12, 7);
        Turn(7, 12, 7, 12);
        Assert.Equal(GameController.GameStatus.LevelComplete, GameController.instance.gameStatus);
        SeeDuelEnd("LEVEL THE SCORE", "2:2", "0", "0");
    }
}
