/*
 * Plays the game end to end through the Play base: each test sends scripted commands to Run
 * (clicks by object name with an optional 1-based index, waits in seconds, presses, drags), then
 * checks the Screen() text dump, PlayerDataManager.inter.gold, saved PlayerPrefs keys and the
 * captured log. Restart stands in for reopening the game, so checks made after it show what was
 * stored. Every test begins with TimeManager's static new-day flag cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ArsenalStoreTests : Play
{
    const string Row = "Canvas/ArsenalManagerUI/itemUIRoot/UI_Arsenal_ItemUI(Clone)";
    const string StoreVideo = "Canvas/StoreManagerUI/videoBounsGoldButton/countText: ";

    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one and clears a flag
    /// an earlier test may have left set.
    /// </summary>
    public ArsenalStoreTests()
    {
        NewDay(false);
    }

    /// <summary>TimeManager keeps its new-day flag for the process; a new program starts without it.</summary>
    static void NewDay(bool value)
    {
        // The private static field is reached by name; if it is renamed, GetField returns null and
        // this line throws.
        typeof(TimeManager).GetField("_isNewDay", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }

    static UI_Arsenal_ItemUI[] Rows()
    {
        // Only active rows count, and sorting by ID makes index 0 the first item of the page
        // whatever order FindObjectsOfType returns.
        return UnityEngine.Object.FindObjectsOfType<UI_Arsenal_ItemUI>().Where(r => r.gameObject.activeInHierarchy).OrderBy(r => r.ID).ToArray();
    }

    /// <summary>
    /// Press, aim 0.1 s, optionally drag 600 along x so the shot misses, hold 2 s, release, then
    /// wait 5 s for the shot to play out.
    /// </summary>
    static void Shot(bool miss)
    {
        Run("press", "wait 0.1");
        if (miss)
            Run("drag 600 0");
        Run("wait 2", "release", "wait 5");
    }

    [Fact]
    public void ArsenalListsPagesBuysAndEquipsForTheNextGameAndStart()
    {
        // A fresh game shows the first gun equipped and the second locked, which the gray material
        // marks.
        Run("click Arsenal", "wait 0.1");
        string screen = Screen();
        Assert.Contains("Canvas/ArsenalManagerUI/pageNameText: GUNS", screen);
        Assert.Contains(Row + "/unlockUI/statusText: Eauipped", screen);
        Assert.Contains(Row + "/lockUI/lockText: Lock", screen);
        Assert.Contains("Canvas/ArsenalManagerUI/propertyValueText: +10% in game!", screen);
        Assert.Contains("Canvas/ArsenalManagerUI/chooseButton/Text: Eauipped", screen);
        var rows = Rows();
        Assert.NotSame(Build.grayMaterial, rows[0].GetComponent<Image>().material);
        Assert.Same(Build.grayMaterial, rows[1].GetComponent<Image>().material);

        // With 600 gold, the second gun reads 500, and buying leaves 600 - 500 = 100.
        PlayerDataManager.inter.gold = 600;
        Run("click UI_Arsenal_ItemUI(Clone) 2", "wait 0.1");
        Assert.Contains("Canvas/ArsenalManagerUI/buyButton/Text: 500", Screen());
        Run("click buyButton", "wait 0.1");
        screen = Screen();
        Assert.Equal(100, PlayerDataManager.inter.gold);
        Assert.Contains("Canvas/ArsenalManagerUI/chooseButton/Text: Choose", screen);
        Assert.DoesNotContain("lockText", screen);
        // rows was taken before the purchase, so this shows the page updates the existing rows
        // rather than building new ones.
        Assert.NotSame(Build.grayMaterial, rows[1].GetComponent<Image>().material);
        Run("click chooseButton", "wait 0.1");
        screen = Screen();
        Assert.Contains("Canvas/ArsenalManagerUI/chooseButton/Text: Eauipped", screen);
        // Exactly one row shows unlockUI and it is the second, so the equipped mark moved off the
        // first gun.
        Assert.Single(rows, r => r.unlockUI.activeSelf);
        Assert.True(rows[1].unlockUI.activeSelf);

        Run("click redDotsPageButton", "wait 0.1");
        Assert.Contains("Canvas/ArsenalManagerUI/pageNameText: RED DOTS", Screen());
        Assert.Contains("Canvas/ArsenalManagerUI/propertyValueName: Zoom", Screen());
        Run("click UI_Arsenal_ItemUI(Clone) 2", "wait 0.1");
        Assert.Contains("Canvas/ArsenalManagerUI/propertyValueText: +50% in game!", Screen());
        Run("click bulletsPageButton", "wait 0.1");
        Assert.Contains("Canvas/ArsenalManagerUI/pageNameText: BULLETS", Screen());
        Assert.Contains(Row + "/lockUI/lockText: Lock", Screen());

        // Starting a level spawns the equipped gun, so the single ShootingGunController comes from
        // Gun2.
        Run("click GameLevel", "click UI_GameLevel_LevelIcon(Clone)", "wait 0.5");
        Assert.Equal("GrassScene", Host.sceneName);
        Assert.Equal("Gun2(Clone)", UnityEngine.Object.FindObjectsOfType<ShootingGunController>().Single().name);

        // The unlock, the equipped choice and the 100 gold must all come back from storage.
        Restart();
        Run("click Arsenal", "wait 0.1");
        rows = Rows();
        Assert.False(rows[1].lockUI.activeSelf);
        Assert.True(rows[1].unlockUI.activeSelf);
        Assert.Equal(100, PlayerDataManager.inter.gold);
        Run("click GameLevel", "click UI_GameLevel_LevelIcon(Clone)", "wait 0.5");
        Assert.Equal("Gun2(Clone)", UnityEngine.Object.FindObjectsOfType<ShootingGunController>().Single().name);
    }

    [Fact]
    public void StoreAddsBoostersToThoseStoredAndPaysGoldForVideos()
    {
        // Three boosters giving X3 each, one priced 200, and a video paying 100 with 10 views left
        // today.
        Run("click Store", "wait 0.1");
        string screen = Screen();
        foreach (var item in new[] { "Clear Wind", "Max Zoom", "Score Bonus" })
            Assert.Contains("/UI_Store_ItemUI(Clone)/itemName: " + item, screen);
        Assert.Contains("/UI_Store_ItemUI(Clone)/buyButton/price: 200", screen);
        Assert.Contains("/UI_Store_ItemUI(Clone)/getCount: X3", screen);
        Assert.Contains(StoreVideo + "10", screen);
        Assert.Contains("Canvas/StoreManagerUI/videoBounsGoldButton/getCountText: X100", screen);

        // One video brings gold to 100 and the count to 9; the first booster then takes all 100,
        // so it costs 100.
        Run("click videoBounsGoldButton", "wait 0.1");
        Assert.Contains("Canvas/MainTopUI/goldText: 100", Screen());
        Assert.Contains(StoreVideo + "9", Screen());
        Run("click buyButton 1", "wait 0.1");
        Assert.Equal(0, PlayerDataManager.inter.gold);
        Assert.Contains("Canvas/TipsUI/text: Purchase success!", Screen());

        Restart();
        PlayerDataManager.inter.gold = 100;
        Run("click Store", "wait 0.1", "click buyButton 1", "wait 0.1");
        Assert.Contains(StoreVideo + "9", Screen());
        Run("click GameLevel", "click UI_GameLevel_LevelIcon(Clone)", "wait 0.5");
        screen = Screen();
        // Two purchases of the first booster, Clear Wind, give 3 + 3 = 6, so boosters add to those
        // stored; unbought Max Zoom shows no count.
        Assert.Contains("Canvas/GameUI/clearWindButton/countUI/countText: 6", screen);
        Assert.DoesNotContain("maxZoomButton/countUI", screen);
    }

    [Fact]
    public void BuyingWithoutGoldEnoughShowsTheTipAgainAndChangesNothing()
    {
        // 450 buys the second booster at 200, leaving 250, and saves 3 under BoosterCountMaxZoom.
        PlayerDataManager.inter.gold = 450;
        Run("click Store", "wait 0.1", "click buyButton 2", "wait 0.1");
        Assert.Equal(250, PlayerDataManager.inter.gold);
        Assert.Contains("Canvas/TipsUI/text: Purchase success!", Screen());
        Assert.Equal(3, PlayerPrefs.GetInt("BoosterCountMaxZoom"));
        Run("click TipsUI", "wait 0.1");
        Assert.DoesNotContain("Canvas/TipsUI", Screen());

        // The second gun costs 500, more than the 250 held, so the tip returns and neither gold
        // nor the unlock key changes.
        Run("click Arsenal", "wait 0.1", "click UI_Arsenal_ItemUI(Clone) 2", "click buyButton", "wait 0.1");
        Assert.Equal(250, PlayerDataManager.inter.gold);
        Assert.Contains("Canvas/TipsUI/text: Not enough gold!", Screen());
        Assert.Contains("Canvas/ArsenalManagerUI/buyButton/Text: 500", Screen());
        Assert.Equal(0, PlayerPrefs.GetInt("GunUnlockGun2"));

        // The first booster takes 100 (250 to 150); the third then fails, so it costs more than
        // 150 and its count stays 0.
        Run("click Store", "wait 0.1", "click buyButton 1", "wait 0.1", "click buyButton 3", "wait 0.1");
        Assert.Equal(150, PlayerDataManager.inter.gold);
        Assert.Contains("Canvas/TipsUI/text: Not enough gold!", Screen());
        Assert.Equal(0, PlayerPrefs.GetInt("BoosterCountScoreBouns"));
    }

    [Fact]
    public void GoldVideosPayTenTimesADay()
    {
        Run("click Store", "wait 0.1");
        // Eleven clicks but only ten pay: 10 x 100 = 1000, the count hits 0, and the log holds ten
        // shows, counted as split pieces minus one.
        for (int i = 0; i < 11; i++)
            Run("click videoBounsGoldButton", "wait 0.1");
        Assert.Equal(1000, PlayerDataManager.inter.gold);
        Assert.Contains(StoreVideo + "0", Screen());
        Assert.Equal(10, log.ToString().Split("AdMob: rewarded video shown").Length - 1);

        Restart();
        Run("click Store", "wait 0.1", "click videoBounsGoldButton", "wait 0.1");
        Assert.Equal(1000, PlayerDataManager.inter.gold);
        Assert.Contains(StoreVideo + "0", Screen());
    }

    [Fact]
    public void ANewDayStartsTheVideoCountsAgainAndTimesAreCounted()
    {
        try
        {
            Run("click Store", "wait 0.1", "click videoBounsGoldButton", "wait 0.1");
            // 23 hours since the last open is not a new day; the energy time set 90 s back should
            // read 90 to 95 s, the slack covering the test's own running time.
            PlayerPrefs.SetString("LastOpenAppTime", DateTime.Now.AddHours(-23).ToString());
            PlayerPrefs.SetString("LastGetEnergyTime", DateTime.Now.AddSeconds(-90).ToString());
            Restart();
            Assert.False(TimeManager.isNewDay);
            Assert.InRange(TimeManager.inter.getLastEnergyTimeSpace, 90, 95);
            Assert.Equal(1f / 60, TimeManager.inter.getFpsTime, 4);
            Run("click Store", "wait 0.1");
            Assert.Contains(StoreVideo + "9", Screen());

            // 25 hours back is a new day: 10 videos return and VideoGetGold is zeroed, while the
            // 100 gold from the earlier video stays.
            PlayerPrefs.SetString("LastOpenAppTime", DateTime.Now.AddHours(-25).ToString());
            Restart();
            Assert.True(TimeManager.isNewDay);
            Assert.Contains("New Day!", log.ToString());
            Run("click Store", "wait 0.1");
            Assert.Contains(StoreVideo + "10", Screen());
            Assert.Equal(100, PlayerDataManager.inter.gold);
            Assert.Equal(0, PlayerPrefs.GetInt("VideoGetGold"));
        }
        finally
        {
            // The flag is static and outlives the test, so it is cleared even when an assertion
            // fails.
            NewDay(false);
        }
    }

    [Fact]
    public void AdsStartOnlyOnlineShowOnWinAndLossAndTheBannerLiftsTheTabs()
    {
        // Online at launch, the banner lifts the tab bar to y 150, and both ShowUnityAds overloads
        // succeed and log a show.
        var tabs = UnityEngine.Object.FindObjectsOfType<UIMatchAD>().Single().transform;
        Assert.Equal(150f, tabs.localPosition.y);
        Assert.True(ADManager.ShowUnityAds());
        Assert.True(ADManager.ShowUnityAds(new ShowOptions()));
        Assert.Contains("Unity Ads: video shown", log.ToString());
        Assert.Contains("Unity Ads: rewardedVideo shown", log.ToString());

        Run("click UI_GameLevel_LevelIcon(Clone)", "wait 0.5");
        // Three hits win and three misses lose; either ending shows an AdMob interstitial.
        for (int i = 0; i < 3; i++)
            Shot(false);
        Run("wait 8");
        Assert.Contains("Canvas/LevelCompleteUI/Title", Screen());
        Assert.Contains("AdMob: interstitial shown", log.ToString());
        log.Clear();
        Run("click restartButton", "wait 0.5");
        for (int i = 0; i < 3; i++)
            Shot(true);
        Run("wait 8");
        Assert.Contains("Canvas/LevelLoseUI/Title", Screen());
        Assert.Contains("AdMob: interstitial shown", log.ToString());

        // The prefs path is put back after Host.Reset so the offline launch reads the same saved
        // data.
        string path = PlayerPrefs.path;
        Host.Reset();
        PlayerPrefs.path = path;
        // Launched offline, the game logs Not Reachable, leaves the tabs at y 0 and refuses Unity
        // ads.
        Host.online = false;
        Scenes.Setup();
        Host.Start("Init");
        Run("wait 0.1");
        Assert.Contains("Not Reachable", log.ToString());
        Assert.Equal(0f, UnityEngine.Object.FindObjectsOfType<UIMatchAD>().Single().transform.localPosition.y);
        Assert.False(ADManager.ShowUnityAds());
        log.Clear();
        int gold = PlayerDataManager.inter.gold;
        // Going online later does not start ads, so the video pays nothing and AdMob logs nothing.
        Run("online", "click Store", "wait 0.1", "click videoBounsGoldButton", "wait 0.1");
        Assert.Equal(gold, PlayerDataManager.inter.gold);
        Assert.DoesNotContain("AdMob", log.ToString());
    }

    [Fact]
    public void TextsFollowTheSystemLanguage()
    {
        string lang = Environment.GetEnvironmentVariable("LANG");
        try
        {
            // Chinese gets its own texts while Japanese falls back to the English ones, as en_US
            // does; each Restart picks up the new LANG.
            foreach (var (name, title, power) in new[] { ("zh_CN.UTF-8", "商店", "威力"), ("ja_JP.UTF-8", "STORE", "Power"), ("en_US.UTF-8", "STORE", "Power") })
            {
                Environment.SetEnvironmentVariable("LANG", name);
                Restart();
                Run("click Store", "wait 0.1");
                Assert.Contains("Canvas/StoreManagerUI/Title: " + title, Screen());
                Run("click Arsenal", "wait 0.1");
                Assert.Contains("Canvas/ArsenalManagerUI/propertyValueName: " + power, Screen());
            }
        }
        finally
        {
            // LANG is shared by the whole process, so it is put back even when an assertion fails.
            Environment.SetEnvironmentVariable("LANG", lang);
        }
    }

    [Fact]
    public void RotateObjectSpinsAndRandomSpritePicksOneOfItsSprites()
    {
        var spinner = Build.Obj("Spinner").Add<Cyvotor_RotateObject>(("rotateSpeed", new Vector3(0, 90, 0)));
        var sprites = new[] { new Sprite(), new Sprite(), new Sprite() };
        var pictures = new List<SpriteRenderer>();
        for (int i = 0; i < 30; i++)
        {
            var go = Build.Obj("Grass" + i);
            pictures.Add(go.AddComponent<SpriteRenderer>());
            go.Add<RandomSprite>(("sprites", sprites));
        }
        // 90 degrees per second for 0.5 s gives 90 x 0.5 = 45 degrees about y, checked to two
        // decimals.
        Run("wait 0.5");
        Assert.Equal(45f, spinner.transform.eulerAngles.y, 2);
        Assert.All(pictures, p => Assert.Contains(p.sprite, sprites));
    }

    [Fact]
    public void BezierHandlesGroupNamesAndPrefabListsFollowTheirRules()
    {
        // A default point is Broken, so setting one handle leaves the other at zero; a Mirrored
        // point negates the opposite handle whichever one is set.
        var point = new Cyvotor_BezierPoint();
        point.handleLeft = new Vector3(1, 2, 0);
        Assert.Equal(Cyvotor_BezierPointType.Broken, point.type);
        Assert.Equal(Vector3.zero, point.handleRight);
        var mirrored = new Cyvotor_BezierPoint();
        Build.Set(mirrored, "m_type", Cyvotor_BezierPointType.Mirrored);
        mirrored.handleLeft = new Vector3(1, 2, 0);
        Assert.Equal(new Vector3(-1, -2, 0), mirrored.handleRight);
        mirrored.handleRight = new Vector3(0, 3, 1);
        Assert.Equal(new Vector3(0, -3, -1), mirrored.handleLeft);
        Assert.Equal(Cyvotor_BezierPointType.Mirrored, mirrored.type);

        Assert.Equal(new[] { "Forest", "Valley" }, Scenes.campaign.groupNames);
        // New groups are named Unnamed until renamed, and GetGroup past the last index gives null
        // rather than throwing.
        var manager = Build.Obj("Levels").AddComponent<GameLevelManager>();
        manager.AddGroup();
        manager.AddGroup();
        manager.GetGroup(1).name = "Desert";
        Assert.Equal(new[] { "Unnamed", "Desert" }, manager.groupNames);
        Assert.Null(manager.GetGroup(2));

        var lists = Build.Obj("Arsenal");
        // Each list is filled from the shared fixtures; index 1 gives the second entry and index 2
        // gives null.
        var guns = lists.Add<ShootingGunManager>(("guns", Scenes.guns.Select(g => g.GetComponent<ShootingGunController>()).ToList()));
        var dots = lists.Add<ShootingSniperMirrorManager>(("sniperMirrors", Scenes.redDots.Select(g => g.GetComponent<ShootingSniperMirror>()).ToList()));
        var bullets = lists.Add<ShootingBulletManager>(("bullets", Scenes.bullets.Select(g => g.GetComponent<ShootingBullet>()).ToList()));
        Assert.Equal("Gun2", guns.GetGun(1).name);
        Assert.Equal("RedDot1", dots.GetSniperMirror(0).name);
        Assert.Equal("Bullet2", bullets.GetBullet(1).name);
        Assert.Null(guns.GetGun(2));
        Assert.Null(dots.GetSniperMirror(2));
        Assert.Null(bullets.GetBullet(2));
    }
}
