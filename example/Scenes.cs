// The scenes by the names the code loads, built from code as the scene files would hold them:
// "Init" (the start), "Level" (the menu) and "GrassScene" (the game).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>Makes the prefabs and registers the scenes, as the player does before the first scene.</summary>
    public static void Setup()
    {
        // Menu and Game read the prefab statics (campaign, player, guns and the rest), so the
        // prefabs must exist before any scene is built.
        MakePrefabs();
        Host.AddScene("Init", () => Obj("UI_InitScript").AddComponent<UI_InitScript>());
        Host.AddScene("Level", Menu);
        Host.AddScene("GrassScene", Game);
    }

    /// <summary>
    /// A panel with a Title label. The store screen later finds that label by this name.
    /// </summary>
    static GameObject Screen(string name, Transform parent, string title)
    {
        var go = UI(name, parent);
        Label("Title", go.transform, title);
        return go;
    }

    static void Menu()
    {
        var canvas = UI("Canvas").transform;

        var tabs = UI("ButtonTabGroup", canvas);
        tabs.AddComponent<UIMatchAD>();
        var titles = new[] { "LEVELS", "TIME RACE", "ONLINE BATTLE", "ARSENAL", "STORE" };
        var buttons = new UI_ButtonTab[5];
        for (int i = 0; i < 5; i++)
        {
            // Tab i gets UIType value i and titles[i], so the titles must follow the enum's order.
            var type = (UI_ButtonTab.UIType)i;
            var tab = Button(type.ToString(), tabs.transform);
            Label("Name", tab.transform, titles[i]);
            Picture("Icon", tab.transform);
            buttons[i] = tab.gameObject.Add<UI_ButtonTab>(("uiType", type));
        }
        // The tab group starts on the GameLevel page.
        var group = tabs.Add<UI_ButtonTabGroup>(("buttons", buttons), ("m_currentButtonID", UI_ButtonTab.UIType.GameLevel));

        var top = UI("MainTopUI", canvas);
        // The top bar's buttonGroup is the tab group made above, so the group has to exist first.
        top.Add<UI_MainTopUI>(("goldText", Label("goldText", top.transform)), ("settingButton", Button("settingButton", top.transform)),
            ("moreGameButton", Button("moreGameButton", top.transform)), ("freeCoinButton", Button("freeCoinButton", top.transform, "FREE")),
            ("buttonGroup", group));

        var levels = Screen("GameLevelListUI", canvas, "LEVELS");
        var groupRoot = UI("levelGroupRoot", levels.transform);
        // The levels page lists the campaign manager's levels, with levelRoot nested inside
        // levelGroupRoot.
        levels.Add<UI_GameLevelListUI>(("levelManager", campaign), ("levelIcon", levelIcon), ("levelGroupRoot", groupRoot.transform),
            ("levelRoot", UI("levelRoot", groupRoot.transform).transform), ("lastFlash", Picture("lastFlash", levels.transform).transform));

        var race = Screen("TimeRaceListUI", canvas, "TIME RACE");
        race.Add<UI_TimeRaceListUI>(("levelManager", timeRace), ("itemUI", timeRaceItem), ("itemRoot", UI("itemRoot", race.transform).transform));

        var battle = Screen("OnlineBattleListUI", canvas, "ONLINE BATTLE");
        var connect = UI("connectUI", battle.transform);
        Label("Text", connect.transform, "Connecting...");
        // matchUI holds the "Matching..." panel and both players' slots. The cancel button below
        // is also placed under matchUI.
        var match = UI("matchUI", battle.transform);
        var matching = UI("matchingUI", match.transform);
        Label("Text", matching.transform, "Matching...");
        var matchUI = match.Add<UI_OnlineBattle_MatchPlayerUI>(("mPlayerIcon", Picture("mPlayerIcon", match.transform)),
            ("mPlayerName", Label("mPlayerName", match.transform)), ("onlinePlayerIcon", Picture("onlinePlayerIcon", match.transform)),
            ("onlinePlayerName", Label("onlinePlayerName", match.transform)), ("battleDeposit", Label("battleDeposit", match.transform)),
            ("matchingUI", matching));
        battle.Add<UI_OnlineBattleListUI>(("levelManager", duel), ("itemUI", duelItem), ("itemRoot", UI("itemRoot", battle.transform).transform),
            ("connectUI", connect), ("matchUI", matchUI), ("cancelConnectButton", Button("cancelConnectButton", match.transform, "CANCEL")));

        var arsenal = Screen("ArsenalManagerUI", canvas, "ARSENAL");
        // Each arsenal entry gets a model object under Models, beside the arsenal camera.
        var models = Obj("Models", arsenal.transform).transform;
        var camera = Obj("arsenalCamera", arsenal.transform).AddComponent<Camera>();
        arsenal.Add<UI_ArsenalManagerUI>(("arsenalCamera", camera), ("itemUI", arsenalItem), ("itemUIRoot", UI("itemUIRoot", arsenal.transform).transform),
            ("gunDatas", Items(guns, models)), ("sniperMirrorDatas", Items(redDots, models)), ("bulletDatas", Items(bullets, models)),
            ("propertyValueIcon", Picture("propertyValueIcon", arsenal.transform)), ("pageNameText", Label("pageNameText", arsenal.transform)),
            ("introductionText", Label("introductionText", arsenal.transform)), ("propertyValueName", Label("propertyValueName", arsenal.transform)),
            ("propertyValueText", Label("propertyValueText", arsenal.transform)),
            ("gunsPageButton", Button("gunsPageButton", arsenal.transform)), ("redDotsPageButton", Button("redDotsPageButton", arsenal.transform)),
            ("bulletsPageButton", Button("bulletsPageButton", arsenal.transform)), ("buyButton", Button("buyButton", arsenal.transform, "")),
            ("chooseButton", Button("chooseButton", arsenal.transform, "")));

        var store = Screen("StoreManagerUI", canvas, "STORE");
        // The Title label made by Screen is found by name and given a multi-language text in
        // English and Chinese.
        store.transform.Find("Title").gameObject.AddComponent<Cyvotor_MultiLanguageText>().multiLanguage.languages = new[]
        {
            new Cyvotor_Language { systemLanguage = SystemLanguage.English, languageText = "STORE" },
            new Cyvotor_Language { systemLanguage = SystemLanguage.Chinese, languageText = "商店" },
        };
        var itemDatas = new List<UI_StoreManagerUI.StoreItemData>();
        var names = new[] { "Clear Wind", "Max Zoom", "Score Bonus" };
        for (int i = 0; i < 3; i++)
            itemDatas.Add(new UI_StoreManagerUI.StoreItemData { booster = boosters[i], price = 100 * (i + 1), count = 3, name = names[i] });
        var video = Button("videoBounsGoldButton", store.transform, "FREE GOLD");
        // The count labels are children of the free-gold button, which shows bonus info of the
        // Gold kind.
        video.gameObject.Add<UI_ShowVideoBounsInfo>(("countText", Label("countText", video.transform)),
            ("getCountText", Label("getCountText", video.transform)), ("showType", UI_ShowVideoBounsInfo.ShowType.Gold));
        store.Add<UI_StoreManagerUI>(("videoBounsGoldButton", video), ("itemDatas", itemDatas), ("itemUI", storeItem),
            ("itemUIRoot", UI("itemUIRoot", store.transform).transform));

        var tips = UI("TipsUI", canvas);
        // The tip scales from half size to full size in 0.3 seconds.
        Tween(tips, 0.3f, Cyvotor_TweenRuntime.TweenType.LocalScale, Vector3.one * 0.5f, Vector3.one);
        var tipsUI = tips.Add<UI_TipsUI>(("text", Label("text", tips.transform, "Not enough gold!")), ("icon", Picture("icon", tips.transform)));
        // The panel is a button: a tap closes the tip.
        tips.AddComponent<Image>();
        tips.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(tipsUI.Hide);
    }

    /// <summary>One arsenal entry per prefab, each with its model shown in the arsenal's view.</summary>
    static List<UI_ArsenalManagerUI.ItemData> Items(GameObject[] prefabs, Transform models)
    {
        var list = new List<UI_ArsenalManagerUI.ItemData>();
        foreach (var prefab in prefabs)
            list.Add(new UI_ArsenalManagerUI.ItemData { itemPrefab = prefab, uiObject = Obj(prefab.name + "Model", models) });
        return list;
    }

    static UI_GameUI_OnlineBattlePlayerUI PlayerUI(string name, Transform parent)
    {
        var go = UI(name, parent);
        var trophies = new Image[3];
        for (int i = 0; i < 3; i++)
            trophies[i] = Picture("trophy" + (i + 1), go.transform);
        return go.Add<UI_GameUI_OnlineBattlePlayerUI>(("playerIcon", Picture("playerIcon", go.transform)), ("trophys", trophies),
            ("playerNameText", Label("playerNameText", go.transform)), ("scoreText", Label("scoreText", go.transform)));
    }

    /// <summary>
    /// Puts a UI_ShowGameInfo of the given type on the label itself and points it at that label.
    /// </summary>
    static Text Info(string name, Transform parent, UI_ShowGameInfo.InfoType type)
    {
        var text = Label(name, parent);
        text.gameObject.Add<UI_ShowGameInfo>(("infoType", type), ("text", text));
        return text;
    }

    static void Game()
    {
        // The game controller starts on the first campaign level, Forest 1, and holds the player
        // prefab.
        Obj("GameController").Add<GameController>(("playerController", player), ("gameLevel", campaign.GetGroup(0).GetLevel(0)));
        Obj("GamingUIManager").AddComponent<UI_GamingUIManager>();
        var canvas = UI("Canvas").transform;

        var hud = UI("GameUI", canvas);
        var wind = UI("windUI", hud.transform);
        Tween(wind, 0.3f, Cyvotor_TweenRuntime.TweenType.LocalScale, Vector3.one * 0.5f, Vector3.one);
        var scoreHud = UI("scoreHUDUI", hud.transform);
        Tween(scoreHud, 0.3f, Cyvotor_TweenRuntime.TweenType.LocalScale, Vector3.one * 0.5f, Vector3.one);
        var levelUI = UI("gameLevelUI", hud.transform);
        // The level panel and the time race panel each get their own bulletText. Only the time
        // race panel adds the time left.
        Info("bulletText", levelUI.transform, UI_ShowGameInfo.InfoType.Bullet);
        var raceUI = UI("timeRaceUI", hud.transform);
        Info("timeLeftText", raceUI.transform, UI_ShowGameInfo.InfoType.TimeLeft);
        Info("bulletText", raceUI.transform, UI_ShowGameInfo.InfoType.Bullet);
        var battleUI = UI("onlineBattleUI", hud.transform);
        battleUI.Add<UI_GameUI_OnlineBattleUI>(("mPlayerUI", PlayerUI("mPlayerUI", battleUI.transform)),
            ("onlinePlayerUI", PlayerUI("onlinePlayerUI", battleUI.transform)),
            ("currentPlayerFlash", Picture("currentPlayerFlash", battleUI.transform).transform),
            ("setText", Label("setText", battleUI.transform)), ("setTime", Label("setTime", battleUI.transform)));
        var slider = UI("scoreSlider", hud.transform);
        ((RectTransform)slider.transform).sizeDelta = new Vector2(400, 20);
        var stars = new Cyvotor_TweenRuntime[3];
        for (int i = 0; i < 3; i++)
            stars[i] = Tween(UI("star" + (i + 1), slider.transform), 0.3f, Cyvotor_TweenRuntime.TweenType.LocalScale, Vector3.one, Vector3.one);
        var boosterButtons = new GUI_Button[3];
        var buttonNames = new[] { "clearWindButton", "maxZoomButton", "scoreBounsButton" };
        for (int i = 0; i < 3; i++)
        {
            // Button i gets boosters[i], so these names follow the booster order.
            boosterButtons[i] = Button(buttonNames[i], hud.transform);
            var count = UI("countUI", boosterButtons[i].transform);
            boosterButtons[i].gameObject.Add<UI_GameUI_GameBoosterUI>(("button", boosterButtons[i]), ("booster", boosters[i]),
                ("countUI", count), ("countText", Label("countText", count.transform)), ("icon", Picture("icon", boosterButtons[i].transform)));
        }
        // The aim slider is an image named aimSlider, separate from the score slider.
        hud.Add<UI_GameUI>(("sniperMirrorUI", UI("sniperMirrorUI", hud.transform)), ("windUI", wind), ("gameLevelUI", levelUI),
            ("timeRaceUI", raceUI), ("onlineBattleUI", battleUI), ("scoreHUDUI", scoreHud),
            ("arrowIcon", Picture("arrowIcon", wind.transform).transform), ("windText", Label("windText", wind.transform)),
            ("scoreText", Label("scoreText", hud.transform)), ("hitScoreText", Label("hitScoreText", scoreHud.transform)),
            ("slider", Picture("aimSlider", hud.transform)), ("scoreSlider", slider.AddComponent<Slider>()), ("stars", stars),
            ("pauseButton", Button("pauseButton", hud.transform)), ("clearWindButton", boosterButtons[0]),
            ("maxZoomButton", boosterButtons[1]), ("scoreBounsButton", boosterButtons[2]));

        var pause = Screen("PauseUI", canvas, "PAUSED");
        pause.Add<UI_PauseUI>(("mainButton", Button("mainButton", pause.transform, "MENU")),
            ("restartButton", Button("restartButton", pause.transform, "RESUME")));

        var complete = Screen("LevelCompleteUI", canvas, "LEVEL COMPLETE");
        var completeLevel = UI("gameLevelUI", complete.transform);
        var best = UI("newBestScoreUI", complete.transform);
        Label("Text", best.transform, "NEW BEST SCORE!");
        var completeRace = UI("timeRaceUI", complete.transform);
        // The best score shows only under timeRaceUI, while the bonus gold label sits on the
        // complete screen itself.
        Info("bestScoreText", completeRace.transform, UI_ShowGameInfo.InfoType.BestScore);
        Info("bounsGoldText", complete.transform, UI_ShowGameInfo.InfoType.BounsGold);
        var completeBattle = UI("onlineBattleUI", complete.transform);
        completeBattle.Add<UI_OnlineBattleCompleteUI>(("mPlayerUI", PlayerUI("mPlayerUI", completeBattle.transform)),
            ("onlinePlayerUI", PlayerUI("onlinePlayerUI", completeBattle.transform)),
            ("titleText", Label("titleText", completeBattle.transform)), ("scoreText", Label("scoreText", completeBattle.transform)),
            ("flash", UI("flash", completeBattle.transform)), ("winUI", UI("winUI", completeBattle.transform)));
        complete.Add<UI_LevelCompleteUI>(("scoreText", Label("scoreText", complete.transform)),
            ("starLevelImage", Picture("starLevelImage", completeLevel.transform)), ("starLevelIcon", Sprites(3)),
            ("mainButton", Button("mainButton", complete.transform, "MENU")), ("restartButton", Button("restartButton", complete.transform, "RESTART")),
            ("nextButton", Button("nextButton", complete.transform, "NEXT")), ("gameLevelUI", completeLevel), ("newBestScoreUI", best),
            ("timeRaceUI", completeRace), ("onlineBattleUI", completeBattle));

        var lose = Screen("LevelLoseUI", canvas, "LEVEL FAILED");
        // The lose screen has a video panel offering two more shots and a game-over panel. The
        // watch button lives in the video panel.
        var watch = UI("watchVideoUI", lose.transform);
        Label("Text", watch.transform, "Watch a video for two more shots?");
        var over = UI("gameOverUI", lose.transform);
        Label("Text", over.transform, "GAME OVER");
        lose.Add<UI_LevelLoseUI>(("watchVideoUI", watch), ("gameOverUI", over), ("mainButton", Button("mainButton", lose.transform, "MENU")),
            ("restartButton", Button("restartButton", lose.transform, "RESTART")),
            ("watchVideoButton", Button("watchVideoButton", watch.transform, "WATCH")));
    }
}
