/*
 * Checks the campaign levels from the menu through the commands of the Play base: each test opens
 * a level, sends input with Run and reads the printed screen with Screen or the game's objects
 * directly. Open writes passed levels to the saved progress and restarts, so the menu reads them
 * as unlocked. EndRound skips aiming by writing a score and a shot count into the current
 * gamingData and calling NextRound, which lets win, lose and star rules be checked with chosen
 * numbers. HoldTargetAhead freezes Forest 2's moving target so a plain shot lands where a still
 * target's would. GameController.instance and the UI instances are looked up again after each
 * scene load, because a load replaces them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Status = ShootingPlayerController.PlayerStatus;

/// <summary>Campaign levels from the menu: Forest 1 (3 bullets, stars 10/20/30), Forest 2 (moving
/// target, wind, 4 bullets, 20/30/40), Valley 1 (falling targets, bezier mover, 5 bullets, 30/40/50).</summary>
public class CampaignTests : Play
{
    /// <summary>
    /// A trailing number picks which icon is clicked, so Icon + 3 is the third level's icon and
    /// Icon + 2 the second.
    /// </summary>
    const string Icon = "click UI_GameLevel_LevelIcon(Clone) ";
    /// <summary>
    /// The 1.5 s wait is long enough for the gun to reach Aim (the press test sees Aim at 1.45 s),
    /// and the 6 s wait covers the slowed bullet flight and the move to the next round.
    /// </summary>
    static readonly string[] Shot = { "press", "wait 1.5", "release", "wait 6" };
    /// <summary>
    /// The drag turns the view away before firing. The turn stays for later shots, so plain Shot
    /// commands that follow it miss as well.
    /// </summary>
    static readonly string[] TurnAwayShot = { "press", "drag 2000 0", "wait 1.5", "release", "wait 6" };

    /// <summary>
    /// Numbers 1 and 2 are the first two levels of group 0, and any number of 3 or more maps to
    /// group 1's first level, Valley 1.
    /// </summary>
    static GameLevel Level(int number)
    {
        return number < 3 ? Scenes.campaign.GetGroup(0).GetLevel(number - 1) : Scenes.campaign.GetGroup(1).GetLevel(0);
    }

    /// <summary>Marks the levels passed as saved progress, starts again and opens the first of them.</summary>
    void Open(params int[] numbers)
    {
        // Level 1 is open from a fresh start, so it needs neither saved passes nor a restart. Any
        // other first number also gets every listed level marked passed, so Open(2, 3) unlocks
        // both and opens 2.
        if (numbers[0] > 1)
        {
            foreach (int n in numbers)
                Level(n).SetPass();
            Restart();
        }
        // The half second gives the level scene time to load before the test reads it.
        Run(Icon + numbers[0], "wait 0.5");
    }

    /// <summary>Holds Forest 2's tween mover still with its target straight ahead, for one shot.</summary>
    static void HoldTargetAhead()
    {
        // Disabling the runtime component stops it from advancing the tween each frame. Without
        // this the target would keep moving and the shot's score would depend on timing.
        var mover = GameController.instance.targetSetting.moveTran.GetComponent<Cyvotor_TweenRuntime>();
        mover.enabled = false;
        // Half of animationTime puts the target at the middle of its path. The wind test relies on
        // this being the spot where a still shot hits the centre.
        mover.PlayAtTime(mover.animationTime / 2);
    }

    /// <summary>Ends the round with the given score and shots fired, as the game does after a shot.</summary>
    static void EndRound(int score, int fired)
    {
        // The values go into the live gamingData, so NextRound judges them exactly as if they came
        // from real shots. For example, a score of 30 after 1 shot still completes Forest 1 with 3
        // stars.
        var data = GameController.instance.gamingData;
        data.gameScore = score;
        data.fireCount = fired;
        GameController.instance.NextRound();
        // The 1.1 s wait lets the complete or lose screen appear before the caller reads it.
        Run("wait 1.1");
    }

    /// <summary>
    /// The icons are sorted by levelID so that index 0 is Forest 1, index 1 Forest 2 and index 2
    /// Valley 1, whatever order the object search returns.
    /// </summary>
    static List<UI_GameLevel_LevelIcon> Icons()
    {
        return Object.FindObjectsOfType<UI_GameLevel_LevelIcon>().OrderBy(i => i.getLevel.levelID).ToList();
    }

    /// <summary>
    /// A locked icon is drawn with Build.grayMaterial, so comparing the material reference tells
    /// locked from unlocked.
    /// </summary>
    static bool Grey(Component c)
    {
        return c.GetComponent<Image>().material == Build.grayMaterial;
    }

    [Fact]
    public void LevelListShowsEveryGroupAndOpensOnlyUnlockedLevels()
    {
        var icons = Icons();
        Assert.Equal(3, icons.Count);
        // The third icon sits under a second level root, which shows that the second group's
        // levels are listed too.
        Assert.Equal("levelRoot(Clone)", icons[2].transform.parent.name);
        Assert.True(icons[0].unlockUI.activeSelf);
        Assert.False(icons[0].starLevel.gameObject.activeSelf);
        Assert.False(Grey(icons[0]));
        Assert.All(icons.Skip(1), i => Assert.True(i.lockUI.activeSelf && !i.unlockUI.activeSelf && Grey(i)));
        // lastFlash marks the newest unlocked level. On a fresh start that is Forest 1, and after
        // level 2 is passed it moves to the second icon.
        Assert.Same(icons[0].transform, Object.FindObjectsOfType<UI_GameLevelListUI>()[0].lastFlash.parent);
        // Clicking the locked third icon must leave the menu scene in place.
        Run(Icon + 3, "wait 0.5");
        Assert.Contains("scene: Level", Screen());

        Level(1).SetStar(2);
        Level(2).SetPass();
        Restart();
        icons = Icons();
        // The stars sprite is indexed by stars minus one, so two stored stars show
        // starLevelSprite[1].
        Assert.Same(icons[0].starLevelSprite[1], icons[0].starLevel.sprite);
        Assert.Contains("levelRoot/UI_GameLevel_LevelIcon(Clone)/unlockUI/levelText: 2", Screen());
        Assert.False(Grey(icons[1]));
        Assert.True(Grey(icons[2]));
        Assert.Same(icons[1].transform, Object.FindObjectsOfType<UI_GameLevelListUI>()[0].lastFlash.parent);
        Run(Icon + 2, "wait 0.5");
        Assert.Contains("scene: GrassScene", Screen());
        Assert.Same(Level(2), GameController.instance.gameLevel);
        // Forest 2 starts with 4 bullets, against Forest 1's 3.
        Assert.Contains("gameLevelUI/bulletText: 4", Screen());
    }

    [Fact]
    public void PressRaisesTheGunDragTurnsTheViewAndReleaseFires()
    {
        Open(1);
        var player = ShootingPlayerController.instance;
        var gun = Object.FindObjectsOfType<ShootingGunController>().Single();
        Run("press", "wait 0.25");
        Assert.Equal(Status.ToAim, player.status);
        // A quarter second into the raise the gun is still rising toward a local y of 0, and the
        // player is in ToAim.
        Assert.InRange(gun.transform.localPosition.y, -0.19f, -0.01f);
        Run("wait 1.2");
        Assert.Equal(Status.Aim, player.status);
        Assert.Equal(0f, gun.transform.localPosition.y);
        Run("release", "wait 0.1");
        // Releasing slows time, so timeScale sits between 0.01 and 0.9 while the bullet flies.
        Assert.InRange(Time.timeScale, 0.01f, 0.9f);
        Run("wait 6");
        string screen = Screen();
        // A centre hit scores 12. The HUD shows the running score against the 3-star score of 30
        // and counts bullets down from 3 to 2.
        Assert.Contains("scoreHUDUI/hitScoreText: X12", screen);
        Assert.Contains("GameUI/scoreText: 12/30", screen);
        Assert.Contains("gameLevelUI/bulletText: 2", screen);

        // Dragging 2000 right and 2000 down turns the view to a 25 degree pitch and 40 degree yaw,
        // which misses the target.
        Run("press", "drag 2000 -2000", "wait 1.5");
        Assert.Equal(Quaternion.Euler(25, 40, 0), player.transform.localRotation);
        Run("release", "wait 6");
        screen = Screen();
        Assert.Contains("scoreHUDUI/hitScoreText: MISS", screen);
        Assert.Contains("GameUI/scoreText: 12/30", screen);
        Assert.Contains("gameLevelUI/bulletText: 1", screen);

        // Holding aim for 21.3 s still leaves the player aiming, but 0.2 s later the third shot
        // has fired without a release.
        Run("press", "wait 21.3");
        Assert.Equal(Status.Aim, player.status);
        Run("wait 0.2");
        Assert.Equal(3, GameController.instance.gamingData.fireCount);
        Assert.NotEqual(Status.Aim, player.status);
    }

    [Fact]
    public void ReachingTheScoresCompletesTheLevelWithGoldStarsAndItsButtons()
    {
        Open(1);
        Run(Shot);
        Run(Shot);
        Run(Shot);
        Run("wait 2");
        string screen = Screen();
        // Three centre hits make 36, past the 3-star score of 30, so the level completes with 3
        // stars and 300 gold (100 a star).
        Assert.Contains("LevelCompleteUI/scoreText: 36/30", screen);
        Assert.Contains("LevelCompleteUI/bounsGoldText: 300", screen);
        var complete = UI_LevelCompleteUI.instance;
        Assert.Same(complete.starLevelIcon[2], complete.starLevelImage.sprite);
        Assert.Equal(300, PlayerDataManager.inter.gold);
        Assert.Equal(3, Level(1).GetStar());
        // GetBestScore loads the stored best into the bestScore field, which is read on the next
        // line.
        Level(1).GetBestScore();
        Assert.Equal(36, Level(1).bestScore);
        // Passing Forest 1 unlocks Forest 2.
        Assert.True(Level(2).GetPass());

        Run("click restartButton", "wait 0.5");
        screen = Screen();
        Assert.Contains("GameUI/scoreText: 0/30", screen);
        Assert.Contains("gameLevelUI/bulletText: 3", screen);
        Run(Shot);
        Run(Shot);
        Run(Shot);
        Run("wait 2", "click nextButton", "wait 0.5");
        Assert.Same(Level(2), GameController.instance.gameLevel);
        Assert.Contains("GameUI/scoreText: 0/40", Screen());
        // A repeated completion pays gold again, so the stored gold goes from 300 to 600 even
        // though 3 stars were already stored.
        Assert.Equal(600, PlayerDataManager.inter.gold);
    }

    [Fact]
    public void LosingOffersOneVideoForTwoMoreShotsThenOnlyGameOver()
    {
        Open(1);
        // All three shots miss: the first turns the view away and the next two fire in the turned
        // direction. The score stays 0, below the 1-star score of 10, so the level is lost.
        Run(TurnAwayShot);
        Run(Shot);
        Run(Shot);
        string screen = Screen();
        // After a first loss the lose screen offers a video and hides both the game over text and
        // the game HUD.
        Assert.Contains("LevelLoseUI/watchVideoUI/watchVideoButton/Text: WATCH", screen);
        Assert.DoesNotContain("gameOverUI", screen);
        Assert.DoesNotContain("GameUI/", screen);
        Assert.Equal(0, PlayerDataManager.inter.gold);

        Run("click watchVideoButton", "wait 0.1");
        screen = Screen();
        Assert.DoesNotContain("LevelLoseUI", screen);
        // Watching the video gives two more bullets and returns to play.
        Assert.Contains("gameLevelUI/bulletText: 2", screen);
        Run(Shot);
        Assert.Contains("scoreHUDUI/hitScoreText: MISS", Screen());
        Run(Shot);
        screen = Screen();
        // A second loss in the same level shows GAME OVER without offering another video.
        Assert.Contains("LevelLoseUI/gameOverUI/Text: GAME OVER", screen);
        Assert.DoesNotContain("watchVideo", screen);

        Run("click restartButton", "wait 0.5");
        Assert.Contains("gameLevelUI/bulletText: 3", Screen());
        // After the restart the level is ended as a loss so that the lose screen's main button can
        // be pressed.
        EndRound(0, 3);
        Run("click mainButton", "wait 0.1");
        Assert.Contains("scene: Level", Screen());
    }

    [Fact]
    public void PauseStopsTheGameUntilResumedAndItsMainButtonLeavesWithTimeRunning()
    {
        Open(2);
        var mover = GameController.instance.targetSetting.moveTran;
        Run("click pauseButton");
        Vector3 at = mover.localPosition;
        Run("press", "wait 2", "release", "wait 1");
        // While paused, timeScale is 0, the moving target stays where it was, and input does not
        // start aiming.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(at, mover.localPosition);
        Assert.Equal(Status.Wait, ShootingPlayerController.instance.status);
        Assert.Contains("PauseUI/Title: PAUSED", Screen());

        Run("click restartButton", "wait 0.5");
        // Restarting from the pause screen puts timeScale back to 1 and reloads the level, so the
        // target moves again.
        Assert.Equal(1f, Time.timeScale);
        Assert.NotEqual(at, mover.localPosition);
        Assert.DoesNotContain("PAUSED", Screen());

        Run("click pauseButton", "click mainButton", "wait 0.1");
        Assert.Contains("scene: Level", Screen());
        // Leaving through the main button also puts timeScale back to 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EachBoosterSpendsOneStoredBoosterOnceALevel()
    {
        Open(2);
        var hud = UI_GameUI.instance;
        var buttons = new Component[] { hud.clearWindButton, hud.maxZoomButton, hud.scoreBounsButton };
        // With no stored boosters every booster button is grey, clicks do nothing and the wind
        // stays shown.
        Assert.All(buttons, b => Assert.True(Grey(b)));
        Run("click clearWindButton", "click maxZoomButton", "click scoreBounsButton");
        var data = GameController.instance.gamingData;
        Assert.False(data.useClearWind || data.useMaxZoom || data.useScoreBouns);
        Assert.True(hud.windUI.activeSelf);

        // Each stored count goes from 0 to 2. The level is then reopened so its buttons read the
        // new counts.
        foreach (var booster in Scenes.boosters)
            booster.ChangeCount(2);
        Run("click pauseButton", "click mainButton", "wait 0.1", Icon + 2, "wait 0.5");
        hud = UI_GameUI.instance;
        Assert.Contains("clearWindButton/countUI/countText: 2", Screen());
        // Every button is clicked twice, but each booster is spent only once a level, so every
        // count ends at 1. The saved PlayerPrefs value drops to 1 as well.
        Run("click clearWindButton", "click maxZoomButton", "click scoreBounsButton",
            "click clearWindButton", "click maxZoomButton", "click scoreBounsButton", "wait 0.1");
        string screen = Screen();
        Assert.Contains("clearWindButton/countUI/countText: 1", screen);
        Assert.Contains("maxZoomButton/countUI/countText: 1", screen);
        Assert.Contains("scoreBounsButton/countUI/countText: 1", screen);
        Assert.DoesNotContain("windText", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("BoosterCountScoreBouns"));
        Assert.All(new Component[] { hud.clearWindButton, hud.maxZoomButton, hud.scoreBounsButton }, b => Assert.True(Grey(b)));

        HoldTargetAhead();
        Run("press", "wait 1.5");
        // Max zoom narrows the scope's field of view to 14.
        Assert.Equal(14f, Camera.main.fieldOfView);
        Run("release", "wait 6");
        // The score bonus doubles the centre hit, so 12 becomes 24. Clear wind removes the wind
        // and hides its panel.
        Assert.Contains("scoreHUDUI/hitScoreText: X24", Screen());
        Assert.Null(GameController.instance.gameWind);
        Assert.False(hud.windUI.activeSelf);
    }

    [Fact]
    public void WindRollsEachRoundShowsOnTheArrowAndPushesTheShot()
    {
        Open(2);
        var controller = GameController.instance;
        var hud = UI_GameUI.instance;
        ShootingWind last = null;
        // Three rolls are checked, and the test's own wind is put in place between them. A new
        // wind object each round shows that the wind is rolled again rather than kept.
        for (int round = 0; round < 3; round++)
        {
            var wind = controller.gameWind;
            Assert.NotSame(last, wind);
            Assert.InRange(wind.intensity, 0.5f, 1f);
            Assert.Equal(0f, wind.direction.z);
            Assert.Equal(1f, wind.direction.magnitude, 4);
            Assert.Contains("windUI/windText: " + wind.intensity.ToString("0.00"), Screen());
            // The arrow's z angle is the angle from up to the wind, made negative for winds to the
            // right. For example, a wind of (1, 0, 0) is 90 degrees from up and has x > 0, so the
            // arrow turns to -90.
            float angle = Vector3.Angle(Vector3.up, wind.direction) * (wind.direction.x > 0 ? -1 : 1);
            Assert.Equal(Quaternion.Euler(0, 0, angle), hud.arrowIcon.localRotation);
            // The third roll is only checked for its display, and no shot follows it.
            if (round == 2)
                break;

            // A wind of 8 to the right pushes the centre shot 0.4 out, to the 9; a bullet with 40 %
            // wind resistance is pushed 0.24, to the 10.
            if (round == 1)
                ShootingPlayerController.instance.bulletPrefab = Scenes.bullets[1].GetComponent<ShootingBullet>();
            HoldTargetAhead();
            // The test's wind is set after the target is frozen and before the shot, so it
            // replaces the rolled wind for this round only.
            controller.gameWind = last = new ShootingWind { direction = Vector3.right, intensity = 8 };
            Run(Shot);
            Assert.Contains("scoreHUDUI/hitScoreText: X" + (round == 0 ? 9 : 10), Screen());
        }
    }

    [Fact]
    public void MovingTargetsStopOnEachShotAndTheScopeShowsItsCamerasPicture()
    {
        // Levels 2 and 3 are both unlocked, so the loop can move from Forest 2 to Valley 1 through
        // the menu.
        Open(2, 3);
        foreach (int level in new[] { 2, 3 })
        {
            if (level == 3)
                Run("click pauseButton", "click mainButton", "wait 0.1", Icon + 3, "wait 0.5");
            var mover = GameController.instance.targetSetting.moveTran;
            // Forest 2 moves its target with a tween and Valley 1 moves it along a bezier curve.
            // Either way the target stays within 2 of the centre on x.
            Assert.NotNull(level == 2 ? (Component)mover.GetComponent<Cyvotor_TweenRuntime>() : mover.GetComponent<BezierCurveMove>());
            Vector3 at = mover.localPosition;
            Run("wait 0.5");
            Assert.NotEqual(at, mover.localPosition);
            Assert.InRange(mover.localPosition.x, -2f, 2f);

            // From release until the player is back in Wait, the target must not move on any
            // frame. The 600-frame cap turns an endless shot into a failed assert instead of a
            // hang.
            Run("press", "wait 1.5", "release", "wait 0.1");
            at = mover.localPosition;
            for (int frame = 0; ShootingPlayerController.instance.status != Status.Wait; frame++)
            {
                Assert.True(frame < 600);
                Assert.Equal(at, mover.localPosition);
                Host.Frame();
            }
            at = mover.localPosition;
            Run("wait 0.5");
            // Once the shot is over, the target moves again.
            Assert.NotEqual(at, mover.localPosition);

            var scope = ShootingPlayerController.instance.sniperMirrorCamera;
            var redDot = Object.FindObjectsOfType<ShootingSniperMirror>().Single();
            // The scope camera renders into a texture, and that same texture is the one the red
            // dot sprite's material shows.
            Assert.NotNull(scope.targetTexture);
            Assert.Same(scope.targetTexture, redDot.spriteRender.material.mainTexture);
        }
    }

    [Fact]
    public void StarThresholdsPayGoldKeepTheBestAndBelowOneStarLoses()
    {
        Open(1);
        // score, shots fired -> status, stars shown, gold paid, stars stored
        var cases = new (int score, int fired, GameController.GameStatus status, int stars, int gold, int stored)[]
        {
            (9, 3, GameController.GameStatus.LevelLose, 0, 0, 0),
            (10, 3, GameController.GameStatus.LevelComplete, 1, 100, 1),
            (29, 3, GameController.GameStatus.LevelComplete, 2, 200, 2),
            (30, 1, GameController.GameStatus.LevelComplete, 3, 300, 3),
            (19, 3, GameController.GameStatus.LevelComplete, 1, 100, 3),
        };
        int gold = 0;
        foreach (var c in cases)
        {
            EndRound(c.score, c.fired);
            var controller = GameController.instance;
            Assert.Equal(c.status, controller.gameStatus);
            Assert.Equal(c.stars, controller.gamingData.starLevel);
            gold += c.gold;
            Assert.Equal(gold, PlayerDataManager.inter.gold);
            Assert.Equal(c.stored, Level(1).GetStar());
            Assert.Equal(c.stars > 0, Level(2).GetPass());
            if (c.stars > 0)
                Assert.Same(UI_LevelCompleteUI.instance.starLevelIcon[c.stars - 1], UI_LevelCompleteUI.instance.starLevelImage.sprite);
            Run("click restartButton", "wait 0.5");
        }
        Level(1).GetBestScore();
        // The best score kept is the highest of all the rounds, 30, not the last one.
        Assert.Equal(30, Level(1).bestScore);

        // Below the 3-star score with bullets left, play goes on.
        EndRound(29, 2);
        Assert.Equal(GameController.GameStatus.Gaming, GameController.instance.gameStatus);
    }

    [Fact]
    public void FinishingAGroupsLastLevelUnlocksTheNextGroupsFirst()
    {
        Open(2);
        // 40 is Forest 2's 3-star score, so one shot completes it. Because Forest 2 is the last
        // level of its group, this unlocks the first level of the next group.
        EndRound(40, 1);
        Assert.True(Level(3).GetPass());
        Run("click nextButton", "wait 0.5");
        Assert.Same(Level(3), GameController.instance.gameLevel);
        Assert.Contains("GameUI/scoreText: 0/50", Screen());
        Assert.Contains("gameLevelUI/bulletText: 5", Screen());

        EndRound(50, 1);
        // Valley 1 has no next level. After it, the menu shows all three icons unlocked and the
        // flash sits on the third.
        Assert.Null(Level(3).GetNextLevel());
        Run("click mainButton", "wait 0.1");
        var icons = Icons();
        Assert.All(icons, i => Assert.True(i.unlockUI.activeSelf));
        Assert.Contains("levelRoot(Clone)/UI_GameLevel_LevelIcon(Clone)/unlockUI/levelText: 3", Screen());
        Assert.Same(icons[2].transform, Object.FindObjectsOfType<UI_GameLevelListUI>()[0].lastFlash.parent);
    }

    [Fact]
    public void AShotStopsAtTheNearestTargetThatItCannotPierce()
    {
        Open(1);
        // A board that the bullet cannot pierce, halfway to the ring target and made after it.
        var ring = GameController.instance.targetSetting.GetComponentInChildren<ShootingTarget>();
        // The board is created after the ring target, so the shot must pick the nearest target
        // rather than the first or last one made. Its 4 by 4 box catches the centre shot on the
        // way.
        var board = new GameObject("Board");
        board.transform.position = Vector3.Lerp(Camera.main.transform.position, ring.transform.position, 0.5f);
        // Add sets the component's serialized fields by name, giving a Mesh target worth 5.
        board.Add<ShootingTarget>(("targetType", ShootingTargetType.Mesh), ("score", 5));
        board.Add<BoxCollider>(("m_Size", new Vector3(4, 4, 0.1f)));
        Run(Shot);
        // The shot stops at the board, so it scores the board's 5 and not the ring's 12.
        Assert.Equal(5, GameController.instance.gamingData.gameScore);
        Assert.Contains("scoreHUDUI/hitScoreText: X5", Screen());
    }

    [Fact]
    public void TheVideoContinueIsGivenOnceALevel()
    {
        Open(1);
        EndRound(0, 3);
        Run("click watchVideoButton", "wait 0.1");
        var data = GameController.instance.gamingData;
        // The video continue takes the shot count from 3 back to 1, which gives two bullets, and
        // turns the player back on.
        Assert.Equal(1, data.fireCount);
        Assert.Equal(GameController.GameStatus.Gaming, GameController.instance.gameStatus);
        Assert.True(ShootingPlayerController.instance.enabled);

        // Another video closing later gives nothing more.
        AndroidAdMob.Client.ShowRewardedVideo();
        Run("wait 0.1");
        Assert.Equal(1, data.fireCount);

        EndRound(0, 3);
        Assert.Equal(GameController.GameStatus.LevelLose, GameController.instance.gameStatus);
        Assert.Contains("gameOverUI/Text: GAME OVER", Screen());
        // After the second loss the watch button is inactive, so the click command prints this
        // message instead of clicking.
        Assert.Equal("no active button watchVideoButton\n", Run("click watchVideoButton"));
    }

    [Fact]
    public void SpawnTargetsFallAndFallenOnesAreReused()
    {
        // The loop runs 40 seconds at 60 frames a second and records which Mesh targets exist on
        // each frame.
        Open(3);
        var seen = new HashSet<ShootingTarget>();
        var active = new HashSet<ShootingTarget>();
        int reused = 0;
        for (int frame = 0; frame < 40 * 60; frame++)
        {
            Host.Frame();
            var now = Object.FindObjectsOfType<ShootingTarget>().Where(t => t.targetType == ShootingTargetType.Mesh).ToHashSet();
            foreach (var target in now)
            {
                Vector3 p = target.transform.position;
                // Every falling target stays inside this box: x within 3, z between 8 and 12, and
                // y from -1 up to 20.
                Assert.InRange(p.x, -3f, 3f);
                Assert.InRange(p.z, 8f, 12f);
                Assert.InRange(p.y, -1f, 20f);
                // A target not seen before may only appear when every target seen so far is still
                // falling, meaning no fallen target was waiting to be reused.
                if (!seen.Contains(target))
                    Assert.True(seen.SetEquals(active), "a new target was made while a fallen one waited");
                else if (!active.Contains(target))
                {
                    reused++;
                    // A reused target starts again at the top, with y between 19.9 and 20.
                    Assert.InRange(p.y, 19.9f, 20f);
                }
            }
            // A target that leaves the active set has landed at y = -1.
            foreach (var target in active.Except(now))
                Assert.Equal(-1f, target.transform.position.y);
            seen.UnionWith(now);
            active = now;
        }
        // At least one target came back after falling, and at least three different targets were
        // made.
        Assert.True(reused > 0);
        Assert.True(seen.Count >= 3);
    }
}
