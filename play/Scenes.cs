// The game's scenes, built in code as the engine would load them from its scene files: the objects
// that the scripts find by name or tag, with their components and the fields a scene fills in.
// Art is left blank. No rule of the game is here: buttons call the scripts' own methods.
using System.Reflection;
using ECM.Components;
using ECM.Controllers;
using ECM.Examples;
using ECM.Helpers;
using RootMotion.Demos;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;

/// <summary>
/// Register hands each builder to the engine under a scene name. A builder creates its objects with
/// new GameObject and fills component fields directly, or through reflection when they are private
/// or differ between types. Objects are found later by the names and tags given here, so renaming
/// one changes what a typed command or a script's lookup reaches.
/// </summary>
public static class Scenes
{
    public const string First = "Splash";

    /// <summary>The build settings: one builder per scene name that the game loads.</summary>
    public static void Register()
    {
        Engine.RegisterScene(First, Splash);
        // These names are read from XPSettings fields, so a load by any of those fields finds its
        // builder here. sceneMenuMain builds the bike menu and sceneGame builds the course menu.
        Engine.RegisterScene(XPSettings.sceneLoader, Loader);
        Engine.RegisterScene(XPSettings.sceneMenuMain, MenuChooseBike);
        Engine.RegisterScene(XPSettings.sceneGame, MenuChooseCourse);
        Engine.RegisterScene(XPSettings.sceneStore, Store);
        Engine.RegisterScene(XPSettings.sceneAd, Ad);
        Engine.RegisterScene("Park", () => Course(false));
        Engine.RegisterScene("ScooterPark", () => Course(true));
        Engine.RegisterScene("Classic", Classic);
        Engine.RegisterScene("Info", Info);
    }

    // ---- helpers -------------------------------------------------------------------------------

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        // Any tag other than the default must exist in the project's tag list, or assigning it
        // throws.
        var go = new GameObject(name) { tag = tag };
        // The parent is set before the position, so x, y and z are local to the parent. With a
        // null parent they are world coordinates.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();

    static GameObject Panel(string name, Transform parent, bool active)
    {
        var go = Obj(name, parent);
        // Objects made inactive here are not found by GameObject.Find, and Commands.Show skips
        // them. A button under such a panel cannot be clicked by a typed command until something
        // activates the panel.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Commands.Show prints only labels with non-empty text, so an empty label stays hidden until a
    /// script fills it.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Add<Text>(Obj(name, parent));
        label.text = text;
        return label;
    }

    /// <summary>A button with its image and a child label, its onClick wired as a scene wires it.</summary>
    static Button Btn(string name, Transform parent, params UnityAction[] onClick)
    {
        // The object takes the given name, so "click Name" finds it. Its child label is called
        // Name+"Text" and shows Name, and Show lists it as "NameText: Name".
        var go = Obj(name, parent);
        Add<Image>(go);
        var button = Add<Button>(go);
        Label(name + "Text", go.transform, name);
        // Listeners are added in the order given, so with several calls the earlier ones run first
        // on a click.
        foreach (var call in onClick) button.onClick.AddListener(call);
        return button;
    }

    /// <summary>Fills a private serialized field, as the engine does from the scene file.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    /// <summary>
    /// Every trick turns through (0, 0, 180). For example, Trick("180", 100, 0.5f) gives 100
    /// points, dotAngle 0.5 and lauchSpeed 0.
    /// </summary>
    static Trick Trick(string text, int points, float dotAngle = 0.8f, float lauchSpeed = 0f) =>
        new Trick { trickText = text, points = points, dotAngle = dotAngle, lauchSpeed = lauchSpeed, rotation = new Vector3(0, 0, 180) };

    static Collider Box(GameObject go, bool trigger, Vector3 size, Vector3 center = default)
    {
        var box = Add<BoxCollider>(go);
        box.isTrigger = trigger;
        box.size = size;
        box.center = center;
        return box;
    }

    static Collider Capsule(GameObject go, bool trigger)
    {
        var capsule = Add<CapsuleCollider>(go);
        capsule.isTrigger = trigger;
        return capsule;
    }

    /// <summary>
    /// A box 1 high, centred at y -0.5, spans -1 to 0, so the ground's top face lies at y 0, where
    /// every rig and prop is placed.
    /// </summary>
    static void Ground() => Box(Obj("Ground"), false, new Vector3(400, 1, 400), new Vector3(0, -0.5f, 0));

    /// <summary>The camera rig follows the target; the camera on it takes the presets' local poses.</summary>
    static Camera MainCamera(Transform target)
    {
        // The rig starts 3 up and 6 back, the same height and distance the follower is set to
        // keep. The camera sits at the rig's own origin.
        var rig = Obj("CameraRig", null, 0, 3, -6);
        var follow = Add<SmoothFollow>(rig);
        Set(follow, "target", target);
        Set(follow, "distance", 6f);
        Set(follow, "height", 3f);
        Set(follow, "rotationDamping", 3f);
        Set(follow, "heightDamping", 2f);
        // The "MainCamera" tag is what Camera.main looks for.
        var go = Obj("Main Camera", rig.transform, 0, 0, 0, "MainCamera");
        var camera = Add<Camera>(go);
        Add<CameraFOV>(go);
        var cp = Add<CameraPositions>(go);
        // The grind and pipe poses are local to the rig, because the camera is its child.
        cp.grindPosition = new Vector3(2, -1, 2);
        cp.grindRotation = new Vector3(10, -30, 0);
        cp.pipePosition = new Vector3(0, 3, -4);
        cp.pipeRotation = new Vector3(30, 0, 0);
        return camera;
    }

    // ---- splash, loader and menus ----------------------------------------------------------------

    static void Splash()
    {
        Add<XPLoader>(Obj("XPLoader"));
        var ads = Obj("AdsManager");
        Add<XPBannerAds>(ads);
        // All three ad components share one object.
        Add<XPSetUpAds>(ads).androidGameID = "UNITY_ADS_ANDROID_GAME_ID";
        Add<XPAdsEasyMobile>(ads).showAdmobInter = true;
    }

    static void Loader()
    {
        var canvas = Obj("Canvas").transform;
        var countDown = Add<LoadingCountDown>(Obj("LoadingCountDown", canvas));
        // The prize thresholds are in ascending order.
        countDown.amountsForPrize = new[] { 100, 250, 500 };
        // All three panels start hidden. The Continue button lives inside prizePanel, so it can
        // only be clicked after that panel is shown.
        countDown.upgradePanel = Panel("UpgradePanel", canvas, false);
        countDown.adsPanel = Panel("AdsPanel", canvas, false);
        countDown.prizePanel = Panel("PrizePanel", canvas, false);
        Label("PrizeTitle", countDown.prizePanel.transform, "You won a prize!");
        countDown.prizeText = Label("PrizeText", countDown.prizePanel.transform);
        Add<TW_MultiStrings_RandomText>(countDown.prizeText.gameObject);
        Btn("Continue", countDown.prizePanel.transform, countDown.ButtonPressedLoad);
        Label("Loading", canvas, "Loading...");
    }

    /// <summary>A menu of items under "Menu_Manager", with its stats panel's owner and the MenuButtonController button and panels.</summary>
    static MenuScript Menu(string prefsName, Transform canvas, GameObject[] items, string activeButtonText, string sceneToLoad)
    {
        var menu = Add<MenuScript>(Obj("Menu_Manager"));
        menu.prefsNameToCheck = prefsName;
        menu.shouldRotateCar = true;
        // Each entry's resourceName copies its object's name. For the course menu this is a
        // registered scene name such as "Park".
        foreach (var item in items) menu.menuCars.Add(new MenuScript.MenuCar { car = item, resourceName = item.name });
        Btn("Next", canvas, menu.Next);
        Btn("Prev", canvas, menu.Prev);

        // This button is built by hand rather than with Btn, so that its label reads
        // activeButtonText and the controller sits on the same object as the Button.
        var buttonObject = Obj("MenuButton", canvas);
        Add<Image>(buttonObject);
        var button = Add<Button>(buttonObject);
        Label("MenuButtonText", buttonObject.transform, activeButtonText);
        var controller = Add<MenuButtonController>(buttonObject);
        controller.activeButtonText = activeButtonText;
        controller.sceneToLoad = sceneToLoad;
        controller.panelLocked = Panel("PanelLocked", canvas, false);
        Label("LockedText", controller.panelLocked.transform, "Locked");
        controller.panelBuy = Panel("PanelBuy", canvas, false);
        controller.panelCancel = Panel("PanelCancel", canvas, false);
        Label("CancelText", controller.panelCancel.transform, "Not enough money");
        controller.panelLoading = Panel("PanelLoading", canvas, false);
        controller.effects = Panel("UnlockEffect", canvas, false);
        // ButtonClicked takes the clicked object. The same method serves MenuButton, Buy, No, OK
        // and Ads, each passing itself.
        button.onClick.AddListener(() => controller.ButtonClicked(buttonObject));
        // Buy and No live in panelBuy and OK lives in panelCancel, and both panels start hidden.
        foreach (var (name, parent) in new[] { ("Buy", controller.panelBuy), ("No", controller.panelBuy), ("OK", controller.panelCancel) })
        {
            var b = Btn(name, parent.transform);
            // b is declared inside the loop, so each lambda captures its own button. A variable
            // declared outside the loop would make all three pass the last one.
            b.onClick.AddListener(() => controller.ButtonClicked(b.gameObject));
        }
        var ads = Btn("Ads", canvas);
        ads.onClick.AddListener(() => controller.ButtonClicked(ads.gameObject));
        Btn("Store", canvas, menu.Store);
        return menu;
    }

    static GameObject Gear(string name, int perf, int weight, int cost)
    {
        var stats = Add<VehicleStats>(Obj(name));
        stats.itemName = name;
        stats.perf = perf;
        stats.weight = weight;
        stats.cost = cost;
        // Only free gear starts unlocked: Elemental at 0 is open, while UVX at 5000 and WhyHi at
        // 20000 start locked.
        stats.isLocked = cost > 0;
        Add<MeshRenderer>(stats.gameObject);
        return stats.gameObject;
    }

    static void MenuChooseBike()
    {
        var canvas = Obj("Canvas").transform;
        // Selecting a bike loads sceneGame, which Register maps to the course menu.
        Menu("carIndex", canvas, new[] { Gear("Elemental", 60, 70, 0), Gear("UVX", 75, 65, 5000), Gear("WhyHi", 90, 60, 20000) }, "Select", XPSettings.sceneGame);
        var ui = Add<BikeStatsUI>(Obj("BikeStatsUI", canvas));
        // The stats labels start empty, so Show lists them only once BikeStatsUI writes to them.
        ui.bikeName = Label("BikeName", canvas);
        ui.maxSpeed = Label("Performance", canvas);
        ui.weight = Label("Weight", canvas);
        ui.cost = Label("Cost", canvas);
        Label("Money", canvas);
    }

    static GameObject Course(string scene, int cost)
    {
        var stats = Add<LevelStats>(Obj(scene));
        stats.itemName = scene;
        stats.cost = cost;
        stats.isLocked = cost > 0;
        return stats.gameObject;
    }

    static void MenuChooseCourse()
    {
        var canvas = Obj("Canvas").transform;
        // The course menu's button reads "Play" and its sceneToLoad is empty.
        var menu = Menu("courseIndex", canvas, new[] { Course("Park", 0), Course("ScooterPark", 0), Course("Classic", 2500) }, "Play", "");
        Btn("Back", canvas, menu.MenuChooseBike);
        var ui = Add<RaceStatsUI>(Obj("RaceStatsUI", canvas));
        ui.raceName = Label("CourseName", canvas);
        ui.cost = Label("Cost", canvas);
    }

    static void Store()
    {
        var canvas = Obj("Canvas").transform;
        // Both store items start locked, at 3000 and 5000.
        var tricks = Add<Stats>(Obj("Tricks"));
        tricks.cost = 3000;
        tricks.isLocked = true;
        var time = Add<Stats>(Obj("Time"));
        time.cost = 5000;
        time.isLocked = true;
        var menu = Menu("storeIndex", canvas, new[] { tricks.gameObject, time.gameObject }, "Bought", "");
        Btn("Back", canvas, menu.MenuChooseBike);

        var cash = Add<UnlockForCash>(Obj("UnlockForCash", canvas));
        cash.coins = 500;
        Btn("FreeCash", canvas, cash.PlayVID);

        // The "Classic" course: unlocked after some played games, or by a video.
        var lockedObject = Obj("Classic", canvas);
        // In this scene the only object named "Classic" is this one, so "click Classic" or Find
        // reaches it and not a course.
        var locked = Add<LockedItem>(lockedObject);
        locked.info = Label("ClassicInfo", lockedObject.transform);
        locked.buyButton = Btn("WatchToUnlock", lockedObject.transform, locked.PlayVID);
        locked.levelButton = Btn("ClassicCourse", lockedObject.transform, menu.MenuChooseBike);

        Add<XPTimesPlayedGame>(Label("TimesPlayed", canvas).gameObject);
        var settings = Add<XPUserSettings>(Obj("Settings", canvas));
        settings.t = Add<Toggle>(Obj("Graphics", canvas));
        // A typed "click Graphics" flips isOn. The Toggle raises onValueChanged when the value
        // changes, which calls ToggleGraphics.
        settings.t.onValueChanged.AddListener(settings.ToggleGraphics);
        var privacy = Add<XPPrivicy>(Obj("PrivacyLink", canvas));
        Btn("Privacy", canvas, privacy.OpenLink);
        Add<RemoveIfBought>(Label("FullVersionOffer", canvas, "Get the full version").gameObject);
        // The two labels carry the same component and differ only in removeIfNotBought.
        Add<RemoveIfBought>(Label("ThanksForBuying", canvas, "Thanks for buying!").gameObject).removeIfNotBought = true;
        Add<RemoveNotUnlocked>(Label("UnlockedBadge", canvas, "All unlocked").gameObject);
        var close = Add<closedemo>(Obj("CloseDemo", canvas));
        // XPRemoveIfAndroid sits on the Exit button's own object.
        Add<XPRemoveIfAndroid>(Btn("Exit", canvas, close.CloseDemo).gameObject);
    }

    static void Ad()
    {
        var canvas = Obj("Canvas").transform;
        // timesBeforeAd is set to 2.
        Add<XPNewAds>(Obj("XPNewAds")).timesBeforeAd = 2;
        var info = Add<XPInfoScreen>(Obj("AdScreen", canvas));
        Label("AdText", canvas, "Support us by watching an ad");
        Btn("Back", canvas, info.LoadMenu);
        // No XPBannerAds is built in this scene, so these buttons reach one only through its
        // static Instance.
        Btn("Interstitial", canvas, () => XPBannerAds.Instance.RunInter(true));
        Btn("Banner", canvas, () => XPBannerAds.Instance.AdmobShowBannerAd(true));
    }

    // ---- the courses ---------------------------------------------------------------------------

    /// <summary>GameManager and UIManager with their panels and buttons, the labels the skaters find by name, and the fade.</summary>
    static Image CourseUI(Transform canvas, bool countDown)
    {
        var gm = Add<GameManager>(Obj("GameManager"));
        var ui = Add<UIManager>(Obj("UIManager", canvas));
        Add<AudioSource>(Obj("buttonsound"));
        Label("Info", canvas);
        Label("InfoToo", canvas);
        Label("Score New", canvas);
        if (countDown) Add<CountDown>(Label("CountDown", canvas).gameObject);
        else gm.quickStart = true;

        // The panel's starting state follows countDown: Park and ScooterPark pass true, Classic
        // passes false.
        ui.gameStartPanel = Panel("StartPanel", canvas, countDown);
        Add<XPBlinkText>(Label("TapToStart", ui.gameStartPanel.transform, "Tap Start to skate").gameObject);
        // StartGame runs before the panel hides, because listeners fire in the order given.
        Add<ClickSound>(Btn("Start", ui.gameStartPanel.transform, gm.StartGame, () => ui.gameStartPanel.SetActive(false)).gameObject);
        ui.hudPanel = Panel("Hud", canvas, false);
        Add<ClickSound>(Btn("Pause", ui.hudPanel.transform, gm.PauseGame).gameObject);
        Btn("Help", ui.hudPanel.transform, gm.ToggleHelp);
        Btn("CollectCoins", ui.hudPanel.transform, gm.CollectCoinsAndAddCash);
        // The Board button is given no listener here. Only its object is handed to the UIManager.
        ui.boardButton = Btn("Board", ui.hudPanel.transform).gameObject;
        ui.infoLabel = Label("HudInfo", ui.hudPanel.transform);
        ui.pausePanel = Panel("PausePanel", canvas, false);
        Btn("Resume", ui.pausePanel.transform, gm.UnPauseGame);
        Btn("Quit", ui.pausePanel.transform, gm.QuitMenu);
        Btn("MoreGames", ui.pausePanel.transform, gm.LoadStore);
        // The Unity bool test on gm.Player gives false for a missing or destroyed player, and the
        // score then falls back to 0.
        Btn("End", ui.hudPanel.transform, () => ui.ShowGameOver(gm.Player ? gm.Player.GetComponent<NewSkater>().score : 0));
        ui.helpTipsPanel = Panel("HelpPanel", canvas, false);
        Add<RandomHelpText>(Label("HelpTip", ui.helpTipsPanel.transform).gameObject);
        ui.gameOverPanel = Panel("GameOverPanel", canvas, false);
        ui.scoreLabelGameOver = Label("GameOverScore", ui.gameOverPanel.transform);
        ui.cashLabelGameOver = Label("GameOverCash", ui.gameOverPanel.transform);
        ui.gameOverButtons = Panel("GameOverButtons", canvas, false);
        Btn("Menu", ui.gameOverButtons.transform, gm.QuitMenu);
        Btn("Reload", ui.gameOverButtons.transform, gm.ReloadGame);

        // The fade is disabled and fully clear. Classic hands it to each rig's FadeInOut, while
        // Course(bool) ignores the result.
        var fade = Add<Image>(Obj("Fade", canvas));
        fade.enabled = false;
        fade.color = Color.clear;
        return fade;
    }

    /// <summary>The parts every skater rig has: model, animation, input, and the UI helper with its balance slider.</summary>
    static GameObject Rig(string name, float x, bool scooter = false)
    {
        var rig = Obj(name, null, x, 0, 0);
        var model = Obj("Model", rig.transform, 0, 0, 0);
        var animation = scooter ? Add<BikerAnimation>(rig) : Add<SkaterAnimation>(rig);
        animation.animator = Add<Animator>(model);
        Add<SkaterInput>(rig);
        var helper = Add<UIHelper>(rig);
        // The balance panel has no parent and starts hidden. Its name follows the rig, e.g.
        // "SkaterOldBalance".
        helper.balanceSlider = Panel(name + "Balance", null, false);
        helper.slider = Add<Slider>(helper.balanceSlider);
        return rig;
    }

    static void Tricks(object skater)
    {
        // One list serves every skater type. GetField looks only for public instance fields, and
        // ?. skips any a type lacks, so a missing trick field is silently left unset. For example,
        // halfPipeTrick gets 50 points, dotAngle 0.8 and lauchSpeed 6.
        foreach (var (field, trick) in new[] {
            ("ollieTrick", Trick("Ollie", 10)), ("halfPipeTrick", Trick("Half Pipe", 50, 0.8f, 6f)), ("oneEightyTrick", Trick("180", 100, 0.5f)),
            ("frontFlip", Trick("Front Flip", 150)), ("backFlip", Trick("Back Flip", 150)), ("manualToe", Trick("Manual Toe", 1)),
            ("manualHeel", Trick("Manual", 1)), ("staleGrab", Trick("Stale Grab", 2)), ("starJump", Trick("Star Jump", 100)), ("fly", Trick("Fly", 2)) })
            skater.GetType().GetField(field)?.SetValue(skater, trick);
    }

    static void Course(bool scooter)
    {
        var canvas = Obj("Canvas").transform;
        CourseUI(canvas, true);
        Ground();

        var rig = Rig("SkaterNew", 0, scooter);
        // The rig's Rigidbody is kept for Dressing, which takes it as a parameter.
        var body = Add<Rigidbody>(rig);
        Capsule(rig, false);
        Add<CharacterMovement>(rig);
        Add<SphereGroundDetection>(rig);
        var controller = Add<EthanPlatformerController>(rig);
        Add<OrientModelToGround>(rig);
        var skater = Add<NewSkater>(rig);
        Tricks(skater);
        skater.upImpulse = 8f;
        skater.playerModel = rig.transform.GetChild(0);
        skater.grindEffect = Panel("GrindSparks", rig.transform, false);
        Add<SkaterCollide>(rig);
        // The two branches differ only in the stats type. The fields are the same, but the types
        // differ, so each branch holds its own variable, and Materials takes object.
        if (scooter)
        {
            var stats = Add<PlayerStatsScoot>(rig);
            stats.clothesMesh = Add<SkinnedMeshRenderer>(Obj("Clothes", skater.playerModel));
            stats.rightBoot = Add<MeshRenderer>(Obj("RightBoot", skater.playerModel));
            stats.leftBoot = Add<MeshRenderer>(Obj("LeftBoot", skater.playerModel));
            Materials(stats);
        }
        else
        {
            var stats = Add<PlayerStats>(rig);
            stats.clothesMesh = Add<SkinnedMeshRenderer>(Obj("Clothes", skater.playerModel));
            stats.rightBoot = Add<MeshRenderer>(Obj("RightBoot", skater.playerModel));
            stats.leftBoot = Add<MeshRenderer>(Obj("LeftBoot", skater.playerModel));
            Materials(stats);
        }
        var foot = Obj("FootTrigger", rig.transform);
        Capsule(foot, true);
        var footTrigger = Add<FootTrigger>(foot);
        // The foot trigger is handed both the skater and the mover controller added above.
        footTrigger.tricks = skater;
        footTrigger.controller = controller;
        Add<RagdollUtilityDemo>(Obj("Ragdoll"));
        Add<ETCJoystick>(Obj("JoystickMove", canvas));
        // Each button is named with the "Button" suffix (e.g. "JumpButton"), while its
        // ButtonHandler gets the bare name. airButton is true only for the last four.
        foreach (var (button, air) in new[] { ("Jump", false), ("Ollie", false), ("ManualHeel", false), ("Fly", true), ("BackFlip", true), ("FrontFlip", true), ("StaleGrab", true) })
        {
            var b = Btn(button + "Button", canvas);
            Add<ButtonHandler>(b.gameObject).Name = button;
            Add<ButtonsToggle>(b.gameObject).airButton = air;
        }
        // There are two objects tagged "SP", at the origin and at (40, 0, 40).
        Obj("SP", null, 0, 0, 0, "SP");
        Obj("SP", null, 40, 0, 40, "SP");
        MainCamera(rig.transform);
        Dressing(canvas, body);
    }

    static void Materials(object stats)
    {
        // Unlike Tricks, this lookup has no ?., so a stats type lacking any of the six fields
        // throws a NullReferenceException.
        foreach (var field in new[] { "bootOneMaterial", "bootTwoMaterial", "bootThreeMaterial", "skinOneMaterial", "skinTwoMaterial", "skinThreeMaterial" })
            stats.GetType().GetField(field).SetValue(stats, new Material { name = field });
    }

    /// <summary>Pickups, props and scene dressing of a course.</summary>
    static void Dressing(Transform canvas, Rigidbody skater)
    {
        // Both coins sit at the same point, (5, 1, 5), as trigger capsules with their own hidden
        // effect.
        foreach (var name in new[] { "Coin1", "Coin2" })
        {
            var coin = Obj(name, null, 5, 1, 5);
            Add<MeshRenderer>(coin);
            Capsule(coin, true);
            Add<CoinCollected>(coin).effect = Panel(name + "Effect", coin.transform, false);
        }
        foreach (var name in new[] { "Gnome1", "Gnome2" }) Gnome(name, false);
        Props();
        // The rail is a trigger box 0.2 wide and 10 long, centred 0.25 up, so it spans y 0 to 0.5
        // at z 20.
        var rail = Obj("Slider", null, 0, 0, 20, "Slider");
        Box(rail, true, new Vector3(0.2f, 0.5f, 10), new Vector3(0, 0.25f, 0));
        Capsule(Obj("Death", null, -20, 0, 0, "Death"), true);

        // The herd is a prefab holding a Sheep child, and HerdSpawn lists it.
        var herd = Engine.AsPrefab(Obj("Herd"));
        Obj("Sheep", herd.transform);
        // This places three "HerdSP" points along x at z 30. With i = 2 the point is at x 30 + 2·5
        // = 40.
        for (int i = 0; i < 3; i++) Obj("HerdSP", null, 30 + i * 5, 0, 30, "HerdSP");
        var spawn = Add<HerdSpawn>(Obj("HerdSpawn"));
        spawn.herds.Add(herd);

        var random = Add<RandomProp>(Obj("RandomProp"));
        random.props = new[] { Obj("Bench", random.transform), Obj("Cone", random.transform), Obj("Crate", random.transform) };
        var plane = Add<PropPlane>(Obj("Plane", null, 0, 10, 30));
        plane.sfx = Panel("PlaneSmoke", plane.transform, false);
        plane.engine = Add<AudioSource>(plane.gameObject);
        // The trigger sits on the ground directly below the plane at z 30 and refers to the plane
        // through TriggerEffect.prop.
        var planeTrigger = Obj("PlaneTrigger", null, 0, 0, 30);
        Capsule(planeTrigger, true);
        Add<TriggerEffect>(planeTrigger).prop = plane;
        var cart = Obj("Cart", null, -10, 0, 10);
        // Turning 180 degrees about z leaves the cart upside down, alongside the FlippedOver
        // component.
        cart.transform.localEulerAngles = new Vector3(0, 0, 180);
        Add<FlippedOver>(cart);
        var pivot = Add<LerpPIvot>(Obj("LerpPivot"));
        pivot.leftPos = 2;
        pivot.rightPos = -2;
        var ikRig = Obj("IKRig", null, -5, 0, 15);
        var ik = Add<IkStuff>(ikRig);
        ik.ik = Add<FullBodyBipedIK>(ikRig);
        ik.leftHand = Obj("LeftHandTarget", ikRig.transform).transform;
        ik.rightHand = Obj("RightHandTarget", ikRig.transform).transform;
        ik.leftFoot = Obj("LeftFootTarget", ikRig.transform).transform;
        ik.rightFoot = Obj("RightFootTarget", ikRig.transform).transform;
        ik.body = Obj("BodyTarget", ikRig.transform).transform;
        var barrier = Obj("Barrier", null, 0, 0, -20);
        Capsule(barrier, true);
        Add<BarrierTrigger>(barrier);
        // The Rigidbody is added to the ball's object directly rather than through Add.
        Add<ForceAdd>(Obj("Ball", null, 3, 0, 3)).gameObject.AddComponent<Rigidbody>();
        var board = Obj("Skateboard", null, -3, 0, 3);
        Add<Rigidbody>(board);
        Capsule(board, false);
        Add<Slides>(board);
        Capsule(Obj("SpeedPad", null, -3, 0, 5, "SpeedUp"), false);
        var grind = Obj("GrindRock", null, 15, 0, 0);
        Capsule(grind, true);
        // The grind runs from x 15 to its point at x 18, three units along x.
        Add<Grind>(grind).toPoint = Obj("GrindPoint", null, 18, 0, 0).transform;
        var f1 = Obj("F1", null, 15, 0, -3);
        Add<Rigidbody>(f1);
        // The nose child sits one unit ahead of F1 on local z and is not a trigger.
        Capsule(Obj("NoseTrigger", f1.transform, 0, 0, 1), false);
        var manFall = Obj("ManFall", null, 20, 0, -5);
        Capsule(manFall, true);
        Add<ManFall>(manFall);
        Add<RayCastAnim>(Obj("RayCastAnim", null, 0, 5, 0));
        Add<PivotHelper>(Obj("PivotHelper")).size = 0.5f;
        Add<TriggerJump>(Obj("JumpRamp", null, 0, 0, 25));
    }

    /// <summary>Props that score on a hit: a HitAble bin and a Bounce trampoline.</summary>
    static void Props()
    {
        // The bin has a Rigidbody and the trampoline does not. Each carries its own tag, text and
        // points: 50 and 25.
        var bin = Obj("Bin", null, -8, 0, 8, "Hitable");
        Add<Rigidbody>(bin);
        Box(bin, false, Vector3.one);
        var hitAble = Add<HitAble>(bin);
        hitAble.nameOfProp = "Bin smashed!";
        hitAble.points = 50;
        var trampoline = Obj("Trampoline", null, 8, 0, -8, "Bounce");
        Box(trampoline, false, Vector3.one);
        var bounce = Add<Bounce>(trampoline);
        bounce.nameOfProp = "Boing!";
        bounce.points = 25;
        bounce.hitSoundToPlay = "Bounce";
    }

    // ---- the classic course ----------------------------------------------------------------------

    /// <summary>A rig of the classic kind: its own NewSkater stays off (SkaterInput and UIHelper read one), and its ragdoll is a prefab.</summary>
    static GameObject ClassicRig(string name, float x, Image fade)
    {
        var rig = Rig(name, x);
        // Adding NewSkater before FadeInOut and the skater script keeps the classic rig's
        // GetComponent lookups for NewSkater non-null.
        Add<NewSkater>(rig).enabled = false;
        Add<FadeInOut>(rig).fadeImage = fade;
        return rig;
    }

    static void FillClassic(object skater, GameObject rig, Camera camera)
    {
        Tricks(skater);
        var type = skater.GetType();
        // Each GetField here has no ?., so every type passed in must declare all of these fields,
        // or this throws.
        type.GetField("skater").SetValue(skater, rig.transform.GetChild(0));
        // The crash ragdoll is a prefab named after the rig, e.g. "SkaterOldRagdoll".
        type.GetField("skaterCrashRag").SetValue(skater, Engine.AsPrefab(Obj(rig.name + "Ragdoll")).transform);
        type.GetField("grindEffect").SetValue(skater, Panel(rig.name + "Sparks", rig.transform, false));
        type.GetField("camPos").SetValue(skater, camera.GetComponent<CameraPositions>());
        // Each clip is an empty AudioClip named after its field.
        foreach (var clip in new[] { "skatingLoopSound", "pedalSound", "ollieSound", "fallSound", "hitSound", "pipeUp", "pipeDown" })
            type.GetField(clip).SetValue(skater, new AudioClip { name = clip });
    }

    static void Classic()
    {
        var canvas = Obj("Canvas").transform;
        // Classic passes false, so its start panel stays hidden and quickStart is set.
        var fade = CourseUI(canvas, false);
        Ground();

        // Skaterold, the CharacterController skater.
        var old = ClassicRig("SkaterOld", 0, fade);
        Add<CharacterController>(old);
        // The camera is built before either FillClassic call, because both read its
        // CameraPositions. It follows only SkaterOld.
        var camera = MainCamera(old.transform);
        FillClassic(Add<Skaterold>(old), old, camera);

        // Skater, with the ECM mover, its rolling sound, wheels and balance slider.
        var rig = ClassicRig("SkaterController", 4, fade);
        Add<Rigidbody>(rig);
        Add<CharacterController>(rig);
        Add<CharacterMovement>(rig);
        Add<EthanPlatformerController>(rig);
        var skater = Add<Skater>(rig);
        skater.skateLoop = Add<AudioSource>(rig);
        FillClassic(skater, rig, camera);
        // "click SkaterStep" calls the skater's Updates method directly.
        Btn("SkaterStep", canvas, skater.Updates);
        var sounds = Add<SkateSounds>(rig);
        sounds.skateLoop = skater.skateLoop;
        Add<SpinWheels>(Obj("Wheel", rig.transform)).carScript = skater;
        // The balance object comes from Rig, and the horizontal controller shares its Slider and
        // adds an Image to it.
        var balance = rig.GetComponent<UIHelper>().balanceSlider;
        var ski = Add<SkiUIControllerHorizontal>(balance);
        ski.slider = balance.GetComponent<Slider>();
        ski.helpImage = Add<Image>(balance);

        // NewSkaterScooter, on the ECM mover, with its ragdoll.
        var scooter = ClassicRig("Scooter", 8, fade);
        Add<Rigidbody>(scooter);
        Add<CharacterMovement>(scooter);
        Add<EthanPlatformerController>(scooter);
        Add<OrientModelToGround>(scooter);
        var scooterSkater = Add<NewSkaterScooter>(scooter);
        Tricks(scooterSkater);
        scooterSkater.playerModel = scooter.transform.GetChild(0);
        scooterSkater.grindEffect = Panel("ScooterSparks", scooter.transform, false);
        // ClassicRig builds with the default scooter = false, so the rig carries a SkaterAnimation
        // and this lookup finds it.
        scooterSkater.skaterAnimation = scooter.GetComponent<SkaterAnimation>();
        Add<SkaterNewAnims>(scooterSkater.playerModel.gameObject);
        Add<RagdollUtilityDemo>(Obj("Ragdoll"));
        Obj("SP", null, 0, 0, 0, "SP");

        // The rail is a trigger at (4, 0, 10) and jumps the rider towards SliderEnd, ten units
        // further along z.
        var slider = Obj("SliderRail", null, 4, 0, 10);
        Capsule(slider, true);
        var slide = Add<SliderJump>(slider);
        slide.toPoint = Obj("SliderEnd", null, 4, 0, 20).transform;
        slide.biggerThan = true;
        slide.ignoreAngleMin = 90;
        // Here the "Slider" rail and the "Death" box are solid, whereas in Dressing both are
        // triggers.
        Box(Obj("Slider", null, 0, 0, 12, "Slider"), false, new Vector3(0.2f, 0.5f, 10), new Vector3(0, 0.25f, 0));
        Box(Obj("Death", null, -20, 0, 0, "Death"), false, Vector3.one);
        Props();
        Gnome("Gnome", true);
    }

    static void Gnome(string name, bool body)
    {
        // Every gnome stands at (10, 0, 10), tagged "Collectable" and worth 100 points.
        var gnome = Obj(name, null, 10, 0, 10, "Collectable");
        // Only Classic's gnome gets a Rigidbody. The two in Dressing pass false.
        if (body) Add<Rigidbody>(gnome);
        Box(gnome, false, Vector3.one);
        var collectable = Add<Collectable>(gnome);
        collectable.nameOfProp = "gnome";
        collectable.points = 100;
        collectable.hitSoundToPlay = "Gnome";
        collectable.effect = Panel(name + "Effect", gnome.transform, false);
    }

    // ---- the tally ---------------------------------------------------------------------------------

    static void Info()
    {
        var canvas = Obj("Canvas").transform;
        var info = Add<XPInfoScreen>(Obj("XPInfoScreen", canvas));
        // All the panels below start hidden, and showGameOverOnStart is set to true.
        info.showGameOverOnStart = true;
        info.hudPanel = Panel("Hud", canvas, false);
        info.pausePanel = Panel("PausePanel", canvas, false);
        info.gameStartPanel = Panel("StartPanel", canvas, false);
        info.helpTipsPanel = Panel("HelpPanel", canvas, false);
        info.boardButton = Panel("Board", canvas, false);
        info.gameOverPanel = Panel("GameOverPanel", canvas, false);
        info.scoreLabelGameOver = Label("GameOverScore", info.gameOverPanel.transform);
        info.cashLabelGameOver = Label("GameOverCash", info.gameOverPanel.transform);
        info.infoLabel = Label("AdInfo", canvas, "An ad is coming...");
        // The label is deactivated straight after creation, so Show omits it and Find cannot reach
        // it until it is activated.
        info.infoLabel.gameObject.SetActive(false);
        info.audioBeep = Add<AudioSource>(Obj("Beep"));
        info.audioCash = Add<AudioSource>(Obj("Cash"));
        info.gameOverButtons = Panel("GameOverButtons", canvas, false);
        // The wait count is increased before LoadMenu runs, in that listener order.
        Btn("Menu", info.gameOverButtons.transform, info.IncreaseRewardVidWaitCount, info.LoadMenu);
        info.rewardPanel = Panel("RewardPanel", canvas, false);
        Label("RewardOffer", info.rewardPanel.transform, "Watch a video for $500?");
        // The Reward button resets the count and also carries a RewardedAdsButton component.
        Add<RewardedAdsButton>(Btn("Reward", info.rewardPanel.transform, info.ResetRewardVidWaitCount).gameObject);
        Btn("NoThanks", info.rewardPanel.transform, info.LoadMenu);
    }
}
