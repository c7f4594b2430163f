// The prefabs, made outside every scene as the project's prefab files would hold them. Art and
// sounds are blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    public static GameLevelManager campaign, timeRace, duel;
    public static ShootingPlayerController player;
    public static GameObject[] guns, redDots, bullets;
    public static ShootingGameBooster[] boosters;
    public static UI_GameLevel_LevelIcon levelIcon;
    public static UI_TimeRace_ItemUI timeRaceItem;
    public static UI_OnlineBattle_ItemUI duelItem;
    public static UI_Arsenal_ItemUI arsenalItem;
    public static UI_Store_ItemUI storeItem;

    /// <summary>
    /// Gives n blank sprites named "Sprite0" up to "Sprite" + (n - 1). The star arrays use three.
    /// </summary>
    static Sprite[] Sprites(int n)
    {
        var sprites = new Sprite[n];
        for (int i = 0; i < n; i++)
            sprites[i] = new Sprite { name = "Sprite" + i };
        return sprites;
    }

    /// <summary>
    /// Adds a tween runtime holding a single tween from "from" to "to" over time seconds. It
    /// returns the runtime so callers such as the score stars can keep it.
    /// </summary>
    static Cyvotor_TweenRuntime Tween(GameObject go, float time, Cyvotor_TweenRuntime.TweenType type, Vector3 from, Vector3 to)
    {
        var tween = go.Add<Cyvotor_TweenRuntime>(("animationTime", time));
        tween.tweens.Add(new Cyvotor_TweenRuntime.Tween { type = type, fromVector = from, toVector = to });
        return tween;
    }

    /// <summary>
    /// A property value whose name carries an English and a Simplified Chinese text.
    /// </summary>
    static ShootingPropertyValue Property(float value, string english, string chinese)
    {
        var p = new ShootingPropertyValue { value = value };
        p.name.languages = new[]
        {
            new Cyvotor_Language { systemLanguage = SystemLanguage.English, languageText = english },
            new Cyvotor_Language { systemLanguage = SystemLanguage.ChineseSimplified, languageText = chinese },
        };
        return p;
    }

    static void MakePrefabs()
    {
        // Everything built inside this callback is a prefab. The statics below keep the references
        // that the scene builders read later.
        Host.MakePrefabs(() =>
        {
            var standard = Target("StandardTarget", ShootingTargetSetting.TargetSettingType.Standard, null);
            var moving = Target("MovingTarget", ShootingTargetSetting.TargetSettingType.Standard, "tween");
            var falling = Obj("FallingTarget");
            // Falling targets are mesh targets worth 5 that are destroyed on hit. The spawn
            // setting below holds this object as its spawnTarget.
            var fallingTarget = falling.Add<ShootingTarget>(("targetType", ShootingTargetType.Mesh), ("score", 5), ("isHitDestroy", true));
            falling.Add<BoxCollider>();
            // Target treats any non-null mover other than "tween" as the Bézier path, so "bezier"
            // works only as a label.
            var spawn = Target("SpawnTargets", ShootingTargetSetting.TargetSettingType.SpawnTarget, "bezier");
            spawn.spawnTarget = new[] { falling };

            // The setup index is the level id across the whole manager: Forest 1 is 0, Forest 2 is
            // 1 and Valley 1 is 2. The counts must add up to at most 3, or the three-item target
            // array below is indexed out of range.
            campaign = Manager("CampaignLevels", ShootingGameMode.GameLevel, 0,
                new[] { "Forest", "Valley" }, new[] { 2, 1 },
                (level, i) =>
                {
                    // Ids 0, 1 and 2 get 3, 4 and 5 bullets.
                    Set(level, "m_bulletLimit", 3 + i);
                    // Star scores: id 0 gets 10/20/30, id 1 gets 20/30/40 and id 2 gets 30/40/50.
                    Set(level, "starScores", new[] { 10 + 10 * i, 20 + 10 * i, 30 + 10 * i });
                    Set(level, "m_targetSetting", new[] { standard, moving, spawn }[i]);
                    // Only Forest 2 sets m_haveWind.
                    Set(level, "m_haveWind", i == 1);
                    level.isDefulPass = i == 0;
                });
            // The levels are in id order, so [1] is Forest 2 and [2] is Valley 1. The unlock
            // premises below pick from this array.
            var campaignLevels = new[] { campaign.GetGroup(0).GetLevel(0), campaign.GetGroup(0).GetLevel(1), campaign.GetGroup(1).GetLevel(0) };
            // Group ids continue after the campaign's. The campaign holds 0 and 1, so Race takes
            // 2, which needs the campaign built first.
            timeRace = Manager("TimeRaceLevels", ShootingGameMode.TimeRace, campaign.groupCount, new[] { "Race" }, new[] { 2 },
                (level, i) =>
                {
                    Set(level, "m_bulletLimit", 30);
                    Set(level, "m_targetSetting", i == 0 ? standard : moving);
                    // Race 1 is open from the start. Race 2 has Forest 2 as its premise.
                    if (i == 0)
                        level.isDefulPass = true;
                    else
                        Set(level, "m_unlockPremise", campaignLevels[1]);
                });
            // Duel takes group id 2 + 1 = 3.
            duel = Manager("DuelLevels", ShootingGameMode.OnlineBattle, campaign.groupCount + timeRace.groupCount, new[] { "Duel" }, new[] { 2 },
                (level, i) =>
                {
                    Set(level, "m_bulletLimit", 99);
                    // Gold limits are 100 and 200.
                    Set(level, "m_goldLimit", 100 * (i + 1));
                    Set(level, "m_targetSetting", moving);
                    // Duel 1 is open from the start. Duel 2 has Valley 1 as its premise.
                    if (i == 0)
                        level.isDefulPass = true;
                    else
                        Set(level, "m_unlockPremise", campaignLevels[2]);
                });

            // One muzzle flash, shared as fireParticlePrefab by both bullets.
            var flash = Obj("MuzzleFlash");
            flash.AddComponent<ParticleSystem>();
            flash.AddComponent<Cyvotor_ParticleEmission>();
            // These three arrays must exist before Player(), which reads element 0 of each.
            // Element 0 is unlocked and free; the second costs 300, 400 or 500.
            bullets = new[] { Bullet("Bullet1", flash, true, 0, 0), Bullet("Bullet2", flash, false, 300, 40) };
            redDots = new[] { RedDot("RedDot1", true, 0, 0), RedDot("RedDot2", false, 400, 50) };
            guns = new[] { Gun("Gun1", true, 0, 10), Gun("Gun2", false, 500, 30) };
            player = Player();

            // Booster i is BoosterType value i and is named after it. The store entries and the
            // game's booster buttons pair indices 0 to 2 with their own names, so they follow this
            // order.
            boosters = new ShootingGameBooster[3];
            for (int i = 0; i < 3; i++)
            {
                var type = (ShootingGameBooster.BoosterType)i;
                boosters[i] = Obj(type.ToString()).Add<ShootingGameBooster>(("type", type), ("icon", new Sprite()));
            }

            levelIcon = LevelIcon();
            timeRaceItem = ListItem<UI_TimeRace_ItemUI>();
            duelItem = ListItem<UI_OnlineBattle_ItemUI>();
            arsenalItem = ArsenalItem();
            storeItem = StoreItem();
        });
    }

    /// <summary>A target setting holding one ring target (12, 10, 9, 8, 7 from the centre out) straight ahead of the player's view.</summary>
    static ShootingTargetSetting Target(string name, ShootingTargetSetting.TargetSettingType type, string mover)
    {
        var root = Obj(name);
        var setting = root.Add<ShootingTargetSetting>(("type", type));
        Transform parent = root.transform;
        // With a mover, the target hangs under a "Mover" child, so the motion carries the target
        // while the setting root stays in place.
        if (mover != null)
        {
            var move = Obj("Mover", parent);
            parent = move.transform;
            // "tween" slides the target from 1.5 left to 1.5 right of centre over 30 seconds. Any
            // other mover takes a 12-second Bézier path through x = -2, 0 and 2.
            if (mover == "tween")
                Tween(move, 30f, Cyvotor_TweenRuntime.TweenType.LocalPosition, new Vector3(-1.5f, 0, 0), new Vector3(1.5f, 0, 0));
            else
            {
                var curve = move.Add<BezierCurveMove>(("moveTime", 12f)).curve;
                var points = new List<Cyvotor_BezierPoint>();
                foreach (var x in new[] { -2f, 0f, 2f })
                {
                    var point = new Cyvotor_BezierPoint();
                    Set(point, "m_point", new Vector3(x, 0, 0));
                    // Each point's handles sit at (-0.5, 0.5) and (0.5, -0.5), opposite each other
                    // through the point.
                    Set(point, "m_handleLeft", new Vector3(-0.5f, 0.5f, 0));
                    Set(point, "m_handleRight", new Vector3(0.5f, -0.5f, 0));
                    points.Add(point);
                }
                Set(curve, "m_points", points);
            }
        }
        var target = Obj("Target", parent);
        target.transform.localPosition = new Vector3(0, 1.37f, 0);
        var ring = target.Add<ShootingTarget>(("targetType", ShootingTargetType.Ring), ("targetRadius", 1f), ("bulletHoles", Obj("BulletHole")));
        var rings = new List<ShootingTarget.RingData>();
        foreach (int r in new[] { 12, 10, 9, 8, 7 })
            rings.Add(new ShootingTarget.RingData { ring = r });
        Set(ring, "ringDatas", rings);
        // The 2 by 2 face matches the ring's radius of 1, that is a diameter of 2, with a depth of
        // 0.1.
        target.Add<BoxCollider>(("m_Size", new Vector3(2, 2, 0.1f)));
        return setting;
    }

    /// <summary>
    /// The index is the level's id within its manager, counted across groups, not its place in the
    /// group.
    /// </summary>
    delegate void LevelSetup(GameLevel level, int index);

    /// <summary>A manager's groups take group ids from firstGroupID on, so that the stored progress of
    /// its levels, keyed by group id and level in group, stays apart from the other managers'.</summary>
    static GameLevelManager Manager(string name, ShootingGameMode mode, int firstGroupID, string[] groupNames, int[] counts, LevelSetup setup)
    {
        var manager = Obj(name).AddComponent<GameLevelManager>();
        var groups = new List<GameLevelGroup>();
        // id is not reset per group. With counts {2, 1} the levels get ids 0, 1 and 2, while
        // m_levelInGroupID restarts at 0 in each group. groupNames needs at least as many entries
        // as counts.
        int id = 0;
        for (int g = 0; g < counts.Length; g++)
        {
            var group = new GameLevelGroup { name = groupNames[g] };
            var levels = new List<GameLevel>();
            for (int i = 0; i < counts[g]; i++, id++)
            {
                // Object names run Level1, Level2 and so on by id. Display names are the group
                // name plus the place in the group, e.g. "Valley 1".
                var level = Obj("Level" + (id + 1), manager.transform).Add<GameLevel>(
                    ("m_gameMode", mode), ("m_levelManager", manager), ("m_myGroupID", firstGroupID + g), ("m_levelID", id),
                    ("m_levelInGroupID", i), ("m_levelName", groupNames[g] + " " + (i + 1)), ("m_targetDistance", 20));
                // setup runs after the defaults are set, so it can override any of them.
                setup(level, id);
                levels.Add(level);
            }
            Set(group, "m_levels", levels);
            groups.Add(group);
        }
        Set(manager, "m_groups", groups);
        return manager;
    }

    static GameObject Bullet(string name, GameObject flash, bool unlock, int price, float windResistance)
    {
        var go = Obj(name);
        go.AddComponent<Cyvotor_PositionTween>();
        go.Add<ShootingBullet>(("unlock", unlock), ("price", price), ("icon", new Sprite()), ("fireParticlePrefab", flash),
            ("windResistance", Property(windResistance, "Wind resistance", "抗风")));
        return go;
    }

    static GameObject RedDot(string name, bool unlock, int price, float zoom)
    {
        var go = Obj(name);
        var glass = Obj("Glass", go.transform).AddComponent<MeshRenderer>();
        go.Add<ShootingSniperMirror>(("unlock", unlock), ("price", price), ("icon", new Sprite()), ("spriteRender", glass),
            ("zoom", Property(zoom, "Zoom", "倍率")));
        return go;
    }

    static GameObject Gun(string name, bool unlock, int price, float power)
    {
        var go = Obj(name);
        var body = Obj("Body", go.transform);
        var mirror = Obj("SniperMirrorPosition", body.transform);
        // The scope mount sits 0.1 above the body and the fire position 0.8 ahead of it.
        mirror.transform.localPosition = new Vector3(0, 0.1f, 0);
        var fire = Obj("FirePosition", body.transform);
        fire.transform.localPosition = new Vector3(0, 0, 0.8f);
        var flash = Obj("MuzzleFlash", fire.transform);
        flash.AddComponent<ParticleSystem>();
        flash.AddComponent<Cyvotor_ParticleEmission>();
        Obj("Trigger", Obj("Command", body.transform).transform).AddComponent<Animation>();
        go.Add<ShootingGunController>(("unlock", unlock), ("price", price), ("icon", new Sprite()), ("firePosition", fire.transform),
            ("sniperMirrorPosition", mirror.transform), ("hand", Obj("Hand", go.transform).transform),
            ("power", Property(power, "Power", "威力")));
        // The gun moves from 0.2 below its rest position back to rest over 0.5 seconds.
        Tween(go, 0.5f, Cyvotor_TweenRuntime.TweenType.LocalPosition, new Vector3(0, -0.2f, 0), Vector3.zero);
        return go;
    }

    static ShootingPlayerController Player()
    {
        var go = Obj("ShootingPlayer");
        go.AddComponent<Animation>();
        var gun = Obj("Gun", go.transform);
        gun.transform.localPosition = new Vector3(0.2f, -0.2f, 0.3f);
        // AIGunRoot turns from 20 degrees about x back to zero over 0.5 seconds.
        Tween(Obj("AIGunRoot", gun.transform), 0.5f, Cyvotor_TweenRuntime.TweenType.LocalEulerAngles, new Vector3(20, 0, 0), Vector3.zero);
        var main = Obj("Main Camera", go.transform);
        // Unity's Camera.main looks cameras up by this tag.
        main.tag = "MainCamera";
        main.AddComponent<Camera>();
        // The main camera's field of view tween runs from 45 to 45, so the view holds. The gun
        // camera below narrows from 45 to 30.
        Tween(main, 0.7f, Cyvotor_TweenRuntime.TweenType.FieldOfView, new Vector3(45, 0, 0), new Vector3(45, 0, 0));
        var gunCamera = Obj("GunCamera", go.transform);
        gunCamera.AddComponent<Camera>();
        Tween(gunCamera, 0.7f, Cyvotor_TweenRuntime.TweenType.FieldOfView, new Vector3(45, 0, 0), new Vector3(30, 0, 0));
        var scope = Obj("SniperMirrorCamera", go.transform);
        // The scope camera draws into its own render texture.
        scope.AddComponent<Camera>().targetTexture = new RenderTexture();
        scope.AddComponent<Cyvotor_EventCallback>();
        Tween(scope, 0.7f, Cyvotor_TweenRuntime.TweenType.LocalEulerAngles, new Vector3(5, 0, 0), Vector3.zero);
        // The player starts with the first gun, red dot and bullet, which are the unlocked, free
        // ones. breatheAudio is a source on the player object itself.
        return go.Add<ShootingPlayerController>(("gunControllerPrefab", guns[0].GetComponent<ShootingGunController>()),
            ("sniperMirrorPrefab", redDots[0].GetComponent<ShootingSniperMirror>()),
            ("bulletPrefab", bullets[0].GetComponent<ShootingBullet>()), ("breatheAudio", go.AddComponent<AudioSource>()));
    }

    /// <summary>The root of a list item: an image, its grey materials and a button.</summary>
    static GameObject ItemRoot(string name)
    {
        var go = UI(name);
        go.AddComponent<Image>();
        go.Add<GUI_Materials>(("grayMaterial", grayMaterial));
        // The button's target graphic is the item's own image.
        go.AddComponent<GUI_Button>().targetGraphic = go.GetComponent<Image>();
        return go;
    }

    static UI_GameLevel_LevelIcon LevelIcon()
    {
        var go = ItemRoot("UI_GameLevel_LevelIcon");
        var unlock = UI("unlockUI", go.transform);
        var lockUI = UI("lockUI", go.transform);
        Picture("LockIcon", lockUI.transform);
        // unlockUI holds the level text and the star image. lockUI holds only a lock icon.
        return go.Add<UI_GameLevel_LevelIcon>(("levelText", Label("levelText", unlock.transform)),
            ("starLevel", Picture("starLevel", unlock.transform)), ("starLevelSprite", Sprites(3)),
            ("unlockUI", unlock), ("lockUI", lockUI));
    }

    static T ListItem<T>() where T : Component
    {
        // One hierarchy serves both the time race and the duel item, and the root is named after
        // T.
        var go = ItemRoot(typeof(T).Name);
        var unlock = UI("unlockUI", go.transform);
        var lockUI = UI("lockUI", go.transform);
        return go.Add<T>(("levelIcon", Picture("levelIcon", go.transform)), ("levelName", Label("levelName", go.transform)),
            ("unlockUI", unlock), ("bestScore", Label("bestScore", unlock.transform)),
            ("lockUI", lockUI), ("lockText", Label("lockText", lockUI.transform, "Lock")));
    }

    static UI_Arsenal_ItemUI ArsenalItem()
    {
        var go = ItemRoot("UI_Arsenal_ItemUI");
        var unlock = UI("unlockUI", go.transform);
        Picture("EquippedIcon", unlock.transform);
        var lockUI = UI("lockUI", go.transform);
        Picture("LockIcon", lockUI.transform);
        Label("lockText", lockUI.transform, "Lock");
        return go.Add<UI_Arsenal_ItemUI>(("iconImage", Picture("iconImage", go.transform)), ("button", go.GetComponent<GUI_Button>()),
            ("statusText", Label("statusText", unlock.transform)), ("lockUI", lockUI), ("unlockUI", unlock));
    }

    static UI_Store_ItemUI StoreItem()
    {
        // Unlike the other items, the store item skips ItemRoot, so its root has no grey materials
        // or GUI_Button. The price label sits on the buy button.
        var go = UI("UI_Store_ItemUI");
        go.AddComponent<Image>();
        var buy = Button("buyButton", go.transform);
        return go.Add<UI_Store_ItemUI>(("buyButton", buy), ("icon", Picture("icon", go.transform)),
            ("price", Label("price", buy.transform)), ("itemName", Label("itemName", go.transform)),
            ("getCount", Label("getCount", go.transform)));
    }
}
