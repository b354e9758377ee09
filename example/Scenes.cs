// The game's build list, as the engine would load it from the scene files: 0 the main menu,
// 1 "GameOver", 2-6 a mission each. Each builder makes the objects and Inspector values that the
// scripts look up; the scripts themselves do the rest.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build index 0 is the menu and 1 is game over. Missions take indexes 2 up, in the order of the
/// Missions array, so reordering that array renumbers the mission scenes.
/// </summary>
public static class Scenes
{
    public const int MainMenu = 0, GameOver = 1;

    /// <summary>The mission of each of scenes 2 to 6.</summary>
    public static readonly MissionData.GameOverCondition[] Missions =
    {
        MissionData.GameOverCondition.DefendYourMDeer,
        MissionData.GameOverCondition.HeadShot,
        MissionData.GameOverCondition.DontLettargetToPass,
        MissionData.GameOverCondition.Dont_Miss_3_Shot,
        MissionData.GameOverCondition.Dont_Miss_3_C_Shot,
    };

    /// <summary>
    /// Built on the first SharkPrefab call and reused after that, so the tutorial and every spawner
    /// in every mission clone the same object.
    /// </summary>
    static GameObject sharkPrefab;

    public static void Register()
    {
        EngineHost.AddScene(MainMenu, "MainMenu", BuildMainMenu);
        EngineHost.AddScene(GameOver, "GameOver", BuildGameOver);
        // Mission i becomes scene i + 2, named "Mission" + (i + 1). For example, HeadShot at index
        // 1 becomes scene 3, "Mission2".
        for (int i = 0; i < Missions.Length; i++)
        {
            // The value is copied into a local so each lambda captures its own condition. Reading
            // Missions[i] inside the lambda would see i after the loop ends, 5, which is out of
            // range.
            var condition = Missions[i];
            EngineHost.AddScene(i + 2, "Mission" + (i + 1), () => BuildMission(condition));
        }
    }

    // ----- helpers -----

    public static GameObject Make(string name, Transform parent = null, bool active = true, string tag = null)
    {
        var go = new GameObject(name);
        // Passing false keeps local position, rotation and scale, so a child starts at its
        // parent's local origin.
        if (parent != null) go.transform.SetParent(parent, false);
        if (tag != null) go.tag = tag;
        // Deactivation comes last. Under Unity's rules, components added later to an inactive
        // object wait until it is activated before their Awake runs.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Makes a new object and returns only the added component. Its object is reached through
    /// .gameObject.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    public static GameObject[] Many(string name, int count, Transform parent, bool active = true)
    {
        // Names get an index suffix starting at 0. For example, Many("Buy", 5, ...) makes Buy0 to
        // Buy4.
        return Enumerable.Range(0, count).Select(i => Make(name + i, parent, active)).ToArray();
    }

    static void Camera(Transform parent)
    {
        // The MainCamera tag is what lets Camera.main find this camera.
        var cam = Make("Main Camera", parent, true, "MainCamera");
        cam.AddComponent<Camera>();
    }

    static void Services(bool gameData)
    {
        Make("AdManager").AddComponent<AdManager>().interstitialAdUnitId = "example-interstitial";
        // Only the menu and game-over scenes pass true. Mission scenes get an AdManager but no
        // GameData.
        if (!gameData) return;
        var data = Make("GameData").AddComponent<GameData>();
        data.FBPageLink = "https://example.com/page";
        data.packageURL = "https://example.com/store";
        data.MoreGames = "https://example.com/more";
        data.leaderBoardID = "example_leaderboard";
    }

    // ----- scene 0: main menu, level screen, shop, settings -----

    static void BuildMainMenu()
    {
        Camera(null);
        Services(true);
        var canvas = Make("Canvas").transform;
        // Each menu field points at its own object under the canvas. Only MainMenu and the objects
        // placed straight under it start active; the level, shop, quit, loading, control, tutorial
        // and purchase screens start hidden.
        var menu = Make("ButtonControll").AddComponent<ButtonControll_old>();
        menu.gameObject.AddComponent<AudioSource>();
        menu.Button_Sound = new AudioClip("button");
        menu.MainMenu = Make("MainMenu", canvas);
        menu.LevelScreen = Make("LevelScreen", canvas, false);
        menu.ShopMenu = Make("ShopMenu", canvas, false);
        menu.ShopMenu.transform.localPosition = new Vector3(1200, -237, 290);
        menu.ShopGate = Make("ShopGate", canvas, false);
        menu.shop_menu_bg = Make("shop_menu_bg", canvas, false);
        menu.Guns = Make("Guns", menu.ShopMenu.transform, false);
        // Six detail panels start hidden, while five lock and five buy objects start shown.
        menu.Guns_Details = Many("GunDetails", 6, menu.ShopMenu.transform, false);
        menu.GunLocked = Many("GunLocked", 5, menu.ShopMenu.transform);
        menu.Buy = Many("Buy", 5, menu.ShopMenu.transform);
        menu.leftArrow = Make("leftArrow", menu.ShopMenu.transform);
        menu.rightArrow = Make("rightArrow", menu.ShopMenu.transform);
        menu.Next = Make("Next", menu.ShopMenu.transform, false);
        menu.GameQuitScreen = Make("GameQuitScreen", canvas, false);
        menu.LevelBackground = Make("LevelBackground", canvas);
        menu.LoadingScene = Make("LoadingScene", canvas, false);
        menu.ControlScreen = Make("ControlScreen", canvas, false);
        menu.Tutorial = Make("Tutorial", canvas, false);
        menu.Got_it = Make("Got_it", menu.Tutorial.transform);
        menu.How_To_Play = Make("How_To_Play", menu.MainMenu.transform);
        menu.restorePopup = Make("restorePopup", canvas, false);
        menu.removeAdsBtn = Make("removeAdsBtn", menu.MainMenu.transform);
        menu.SceneSelectionPanel = Make("SceneSelectionPanel", canvas, false);
        menu.Music = Many("Music", 2, menu.MainMenu.transform);
        menu.RestorePopupImage = Add<Image>("RestorePopupImage", menu.restorePopup.transform);
        menu.RestorePopupText = Add<Text>("RestorePopupText", menu.restorePopup.transform);
        menu.ControlerText = Add<Text>("ControlerText", menu.ControlScreen.transform);
        menu.PurchasingText = Add<Text>("PurchasingText", menu.ShopMenu.transform);
        menu.CoinsText = Add<Text>("CoinsText", menu.MainMenu.transform);
        menu.PurchaseWindow = Make("PurchaseWindow", canvas, false);

        // The music source sits on its own root object, and SoundOFf receives that source through
        // Clip.
        var music = Add<AudioSource>("Music", null);
        Add<SoundOFf>("SoundOFf", null).Clip = music;

        BuildLevelScreen(menu.LevelScreen.transform);
        BuildGunLocks(menu.ShopMenu.transform);
        BuildSettings(menu.ControlScreen.transform);
    }

    static void BuildLevelScreen(Transform screen)
    {
        var loading = Make("Loading", screen, false);
        var locked = new Sprite("lock");
        var unlocked = new Sprite("unlock");
        // Twenty level buttons share two sprites and one hidden loading object. Only level 1
        // starts unlocked (isLocked is level > 1).
        for (int level = 1; level <= 20; level++)
        {
            var button = Make("Level" + level, screen);
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            var manager = button.AddComponent<LevelScreenManager>();
            manager.lockImage = locked;
            manager.unlockImage = unlocked;
            manager.loadingScreen = loading;
            manager.isLocked = level > 1;
        }

        var levels = Make("LevelsManager", screen).AddComponent<LevelsManager>();
        // Builds the names L1 to L40 with no suffix, with "Locked" and with "Active", and fills
        // only the fields LevelsManager declares. GetField returns null for any other name, so
        // those are skipped. Only the Locked objects start active: for example, L3Locked is shown
        // while L3 and L3Active are hidden.
        foreach (var suffix in new[] { "", "Locked", "Active" })
            for (int level = 1; level <= 40; level++)
            {
                var field = typeof(LevelsManager).GetField("L" + level + suffix);
                if (field != null) field.SetValue(levels, Make("L" + level + suffix, levels.transform, suffix == "Locked"));
            }

        var map = Make("LevelMap", screen).transform;
        var ship = Make("Ship", map).AddComponent<LevelScreenShipMovement>();
        // Twenty-one points along the map. x steps by 100 and y alternates between 0 and 60, so
        // Destination3 sits at (300, 60, 0).
        ship.ShipLevelDestination = Enumerable.Range(0, 21)
            .Select(i => { var t = Make("Destination" + i, map).transform; t.position = new Vector3(i * 100f, (i % 2) * 60f, 0f); return t; })
            .ToArray();
    }

    static void BuildGunLocks(Transform shop)
    {
        var display = Make("GunLockUnLockDisplay", shop).AddComponent<GunLockUnLockDisplay>();
        var t = display.transform;
        // For each of guns 2 to 5, the lock and recommendation objects start shown and the owned
        // object hidden.
        display.Gun2Lock = Make("Gun2Lock", t); display.Gun2Owned = Make("Gun2Owned", t, false); display.Gun2Recom = Make("Gun2Recom", t);
        display.Gun3Lock = Make("Gun3Lock", t); display.Gun3Owned = Make("Gun3Owned", t, false); display.Gun3Recom = Make("Gun3Recom", t);
        display.Gun4Lock = Make("Gun4Lock", t); display.Gun4Owned = Make("Gun4Owned", t, false); display.Gun4Recom = Make("Gun4Recom", t);
        display.Gun5Lock = Make("Gun5Lock", t); display.Gun5Owned = Make("Gun5Owned", t, false); display.Gun5Recom = Make("Gun5Recom", t);
    }

    /// <summary>The control and quality settings, on a screen that its back button closes.</summary>
    public static SettingPanel BuildSettings(Transform screen)
    {
        // Used by the menu's control screen and by a mission's setting panel alike. SettingScreen
        // is the screen passed in, which is the object the back button closes.
        var settings = Make("SettingPanel", screen).AddComponent<SettingPanel>();
        var t = settings.transform;
        settings.My_Audio_Source = settings.gameObject.AddComponent<AudioSource>();
        settings.Button_Sound = new AudioClip("button");
        // Each sprite field is set by its name. A name that SettingPanel does not declare as a
        // public field makes GetField return null, and SetValue then throws.
        foreach (var name in new[] { "Active_JoyStick", "Active_Tilt", "Active_Both", "Disable_JoyStick", "Disable_Tilt", "Disable_Both" })
            typeof(SettingPanel).GetField(name).SetValue(settings, new Sprite(name));
        settings.JoyStick = Make("JoyStick", t);
        settings.Tilt = Make("Tilt", t);
        settings.Both_Joy_Tilt = Make("Both_Joy_Tilt", t);
        settings.SettingScreen = screen.gameObject;
        settings.Img_JoyStick = settings.JoyStick.AddComponent<Image>();
        settings.Img_Tilt = settings.Tilt.AddComponent<Image>();
        settings.Img_Both_Joy_Tilt = settings.Both_Joy_Tilt.AddComponent<Image>();
        settings.QualityText = Add<Text>("QualityText", t);
        settings.QualityBack = Make("QualityBack", t);
        settings.QualityNext = Make("QualityNext", t);
        return settings;
    }

    // ----- scene 1: game over -----

    static void BuildGameOver()
    {
        // The stats panel starts hidden. Its six texts are its children, so they show only with
        // it.
        Camera(null);
        Services(true);
        var canvas = Make("Canvas").transform;
        var over = Make("GameOverManager").AddComponent<GameOverManager>();
        over.gameObject.AddComponent<AudioSource>();
        over.Button_Sound = new AudioClip("button");
        over.PlayAgain = Make("PlayAgain", canvas);
        over.NextLevel = Make("NextLevel", canvas);
        over.Loading = Make("Loading", canvas, false);
        over.RateUS = Make("RateUS", canvas, false);
        over.Main_menu = Make("Main_menu", canvas);
        over.missionStatsUIPanel = Make("missionStatsUIPanel", canvas, false);
        var panel = over.missionStatsUIPanel.transform;
        over.missionStatsText = Add<Text>("missionStatsText", panel);
        over.missionStatsText2 = Add<Text>("missionStatsText2", panel);
        over.NewEarnedCoins = Add<Text>("NewEarnedCoins", panel);
        over.PreviousCoins = Add<Text>("PreviousCoins", panel);
        over.MissionCoins = Add<Text>("MissionCoins", panel);
        over.NewTotalCoins = Add<Text>("NewTotalCoins", panel);
    }

    // ----- scenes 2-6: a mission -----

    /// <summary>The enemy that the spawners make: a shark that chases the player and attacks at 20 units.</summary>
    public static GameObject SharkPrefab()
    {
        // Only the first call builds the shark.
        if (sharkPrefab != null) return sharkPrefab;
        var shark = EngineHost.MakePrefab(Make("Shark", null, true, "Enemy"));
        // The agent and animator added here are the ones handed to Shark_AI and
        // GameOver_Shark_Attack.
        var agent = shark.AddComponent<NavMeshAgent>();
        var animator = shark.AddComponent<Animator>();
        animator.runtimeAnimatorController = new RuntimeAnimatorController("SharkSwim", new AnimationClip("swim", 1f));
        shark.AddComponent<Animation>().clip = new AnimationClip("swim", 1f);
        shark.AddComponent<AudioSource>();
        shark.AddComponent<DamageManager>();
        var ai = shark.AddComponent<Shark_AI>();
        ai.agent = agent;
        ai.SharkAnimator = animator;
        var attack = shark.AddComponent<GameOver_Shark_Attack>();
        // The attack script and the trigger collider on the jaws both start disabled. The trigger
        // box is 2 × 2 × 4.
        attack.enabled = false;
        attack.MyAnimator = animator;
        attack.sharkAttackAnimator = new RuntimeAnimatorController("SharkAttack", new AnimationClip("attack", 1f));
        var jaws = shark.AddComponent<BoxCollider>();
        jaws.size = new Vector3(2f, 2f, 4f);
        jaws.isTrigger = true;
        jaws.enabled = false;
        // Two hit zones as children. The head sits 1.5 units forward with Suffix 1, which
        // DamageManager.ApplyDamage reads as a head shot. Both lines rely on a CapsuleCollider
        // being present once MDEER_HIT is added. The head's radius is 0.6 and the body's is 1.
        var head = Make("Head", shark.transform).AddComponent<MDEER_HIT>();
        head.transform.localPosition = new Vector3(0f, 0f, 1.5f);
        head.Suffix = 1;
        head.GetComponent<CapsuleCollider>().radius = 0.6f;
        var body = Make("Body", shark.transform).AddComponent<MDEER_HIT>();
        body.GetComponent<CapsuleCollider>().radius = 1f;
        return sharkPrefab = shark;
    }

    static void BuildMission(MissionData.GameOverCondition condition)
    {
        Services(false);
        // Every mission shares 120 s, 3 targets and shark speed 10; only the condition differs.
        // MissionData's Awake reads the level picked in the menu.
        var data = Make("MissionData").AddComponent<MissionData>();
        data.missionTime = 120f;
        data.targetHunt = 3;
        data.EnemySharkSpeed = 10f;
        data.gameOverCondition = condition;

        // The player gets a 2 × 3 × 2 box collider. The mobile input script starts disabled.
        var player = Make("Player", null, true, "Player");
        player.AddComponent<BoxCollider>().size = new Vector3(2f, 3f, 2f);
        player.AddComponent<FPSController>();
        player.AddComponent<FPSInputControllerMobile>().enabled = false;
        // Mission scenes skip Camera(null), so this camera, 1 unit above the player and tagged
        // MainCamera, is what Camera.main returns to GunHanddle.
        var camera = Make("Main Camera", player.transform, true, "MainCamera");
        camera.transform.localPosition = new Vector3(0f, 1f, 0f);
        var fpsCamera = camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        var gunHandle = camera.AddComponent<GunHanddle>();
        var gunRack = Make("Guns", camera.transform).transform;
        // Six guns, Gun1 to Gun6, each with its own bullet. Damage rises by 10 per gun, from 50
        // for Gun1 to 100 for Gun6. The four fields of view, 40 down to 10, are what IndexZoom 0
        // to 3 select.
        gunHandle.Guns = Enumerable.Range(0, 6).Select(i =>
        {
            var gun = Add<Gun>("Gun" + (i + 1), gunRack);
            gun.ZoomFOVLists = new[] { 40f, 30f, 20f, 10f };
            gun.Bullet = Add<AS_Bullet>("Bullet", gun.transform);
            gun.Bullet.Damage = 50 + 10 * i;
            gun.Bullet.HitForce = 10f;
            return gun;
        }).ToArray();
        var ui = Make("Canvas").transform;
        // Zoom and wind sit on the same camera object as GunHanddle.
        var zooming = camera.AddComponent<ScrollbarZooming>();
        zooming.slider = Make("ZoomSlider", ui);
        zooming.slider.AddComponent<Slider>();
        zooming.zoomingCrosshair = Make("ZoomingCrosshair", ui);
        zooming.ZoomingSound = new AudioClip("zoom");
        var wind = camera.AddComponent<WindManager>();
        wind.compassNeedle = Make("CompassNeedle", ui);
        wind.compassNeedle.AddComponent<RectTransform>();
        wind.WindSpeedText = Add<Text>("WindSpeedText", ui);

        Make("Boat", null, true, "Boat");
        Make("GunView", ui);
        // A 4 × 4 × 4 box 30 units above the origin.
        var lucky = Make("LuckyCollider");
        lucky.transform.position = new Vector3(0f, 30f, 0f);
        lucky.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 4f);

        var tutorial = Make("TutorialManager").AddComponent<TutorialController>();
        // The tutorial's own shark, tagged Enemy; TutorialController starts before MissionManager.
        tutorial.temporaryEnemy = (GameObject)UnityEngine.Object.Instantiate(SharkPrefab(), new Vector3(0f, 0f, 300f), Quaternion.identity);
        tutorial.myPlayer = player;
        tutorial.FPSCamera = fpsCamera;
        // Each field gets a hidden object named "Tutorial" plus the field name, for example
        // TutorialFireBtn. A misspelt name makes GetField return null, and SetValue then throws.
        foreach (var name in new[] { "JStickBtn", "AimBtn", "FireBtn", "enemy", "ready", "enemyHit", "shotMissed", "btnSkip", "Sheild" })
            typeof(TutorialController).GetField(name).SetValue(tutorial, Make("Tutorial" + name, ui, false));

        var manager = Make("MissionManager").AddComponent<MissionManager>();
        manager.gameObject.AddComponent<AudioSource>();
        manager.Button_Sound = new AudioClip("button");
        manager.Game_lose_sound = new AudioClip("lose");
        manager.Boatcracking = new AudioClip("boat");
        manager.player = player;
        manager.YOULOSE_G_OBJ = Make("YouLose", ui, false);
        manager.Blood_on_Screen = Make("Blood_on_Screen", ui, false);
        // Seven texts and nine images are set by field name. Each must be a public field of
        // MissionManager.
        foreach (var name in new[] { "MissionConditionText", "SharkSpeedText", "missionTimeText", "missionTargetsText", "missionNoText", "popUpText", "coinsCurrencyText" })
            typeof(MissionManager).GetField(name).SetValue(manager, Add<Text>(name, ui));
        foreach (var name in new[] { "missionObjectiveUIPanel", "gameWonImage", "gameLostImage", "defaultObjective", "headShot", "HeartShot", "DontMissTargets", "Dont_Miss_3_Shot", "Dont_Miss_3_C_Shot" })
            typeof(MissionManager).GetField(name).SetValue(manager, Add<Image>(name, ui));
        manager.Music = Many("Music", 2, ui);
        manager.Settingpanel = Make("Settingpanel", ui, false);
        // The same settings screen as in the menu, built under the hidden pause settings panel.
        BuildSettings(manager.Settingpanel.transform);
        manager.btn_pause = Make("btn_pause", ui);
        manager.pause_screen = Make("pause_screen", ui, false);
        manager.btn_resume = Make("btn_resume", manager.pause_screen.transform);
        manager.btn_mainmenu = Make("btn_mainmenu", manager.pause_screen.transform);
        manager.btn_shop = Make("btn_shop", ui);
        manager.shopWindow = Make("shopWindow", ui, false);
        manager.btn_Shield = Make("btn_Shield", ui, false);
        manager.sheild = Make("Sheild", ui, false);
        manager.Btn_Shieldrewarded = Make("Btn_Shieldrewarded", ui);
        // LuckyPoints starts hidden and carries an ObjectHider.
        manager.LuckyPoints = Make("LUCKYPOINT", ui, false);
        manager.LuckyPoints.AddComponent<ObjectHider>();
        manager.WaterWall = Make("WaterWall");

        var prefab = SharkPrefab();
        // Four spawners stand 120 units from the origin at -45, -15, 15 and 45 degrees from +z.
        // For example, i = 0 gives (0 - 1.5) × 30 = -45°, which places the spawner at about
        // (-84.9, 0, 84.9). All four clone the shared prefab.
        for (int i = 0; i < 4; i++)
        {
            float angle = (i - 1.5f) * 30f * Mathf.Deg2Rad;
            var spawner = Make("EnemySpawner" + i).AddComponent<EnemySpawner>();
            spawner.transform.position = new Vector3(Mathf.Sin(angle) * 120f, 0f, Mathf.Cos(angle) * 120f);
            spawner.enemyPrefab = prefab;
        }
    }
}
