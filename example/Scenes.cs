// The host's part of the game's scenes, as Unity's scene files would hold them: the objects that the
// scripts use, with their fields set. Missing art is blank placeholders. Tests load these scenes too.
using UnityEngine;

public static class Scenes
{
    public const int EnemyLayer = 15;

    /// <summary>The build list, with the builder of every scene in it; each scene also holds the
    /// "ADManager" that the ad and billing services answer.</summary>
    public static void Register()
    {
        // The order here fixes each scene's build index: Loading 0, Start 1, UI 2, MapChoose 3,
        // Level1 to Level10 4 to 13, LoadUI 14 and Shop 15; Program's Main loads index 0 and
        // expects Level1 at index 4.
        Host.SetBuildList("Loading", "Start", "UI", "MapChoose", "Level1", "Level2", "Level3", "Level4", "Level5",
            "Level6", "Level7", "Level8", "Level9", "Level10", "LoadUI", "Shop");
        // The builders must line up one for one with the build list above (sixteen entries), so
        // all ten levels share the same Battle builder and come out as identical scenes.
        System.Action[] builders = { Splash, Title, Garage, MapChoice, Battle, Battle, Battle, Battle, Battle, Battle,
            Battle, Battle, Battle, Battle, LoadScreen, ShopScene };
        // The loop index is used directly as the build index, so builders[4] (Battle) serves
        // Level1 and builders[14] (LoadScreen) serves LoadUI.
        for (int level = 0; level < builders.Length; level++)
        {
            // The builder is copied into a local first because a C# lambda captures the for-loop
            // variable itself: reading builders[level] inside the lambda would see level equal to
            // 16 when the scene is later loaded and go out of range.
            System.Action build = builders[level];
            // The ADManager object is added after the scene's own objects, so every scene, the
            // title and loading screens included, holds one.
            Host.SetBuilder(level, () => { build(); Make<JoyUnitySdkDemo>("ADManager"); });
        }
    }

    /// <summary>
    /// Parenting uses SetParent with worldPositionStays false, so a new child keeps its default
    /// local transform; the active flag is set after parenting, and an object made active under an
    /// inactive parent still stays inactive in the hierarchy.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns the added component, not the object; callers reach the object through its
    /// gameObject, as Manager does with Prompt and bank.
    /// </summary>
    public static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Names get the index appended, so Objs("Star", 3, ...) gives Star0, Star1 and Star2; unlike
    /// Obj these default to inactive, and a count of zero gives an empty array.
    /// </summary>
    public static GameObject[] Objs(string name, int count, GameObject parent = null, bool active = false)
    {
        GameObject[] list = new GameObject[count];
        for (int i = 0; i < count; i++) list[i] = Obj(name + i, parent, active);
        return list;
    }

    /// <summary>
    /// Unlike Objs, every object made here is active, since no active flag is passed on to Make.
    /// </summary>
    public static T[] Makes<T>(string name, int count, GameObject parent = null) where T : Component
    {
        T[] list = new T[count];
        for (int i = 0; i < count; i++) list[i] = Make<T>(name + i, parent);
        return list;
    }

    public static AudioClip[] Clips(int count)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++) clips[i] = new AudioClip();
        return clips;
    }

    /// <summary>
    /// Returns the typed collider so callers can set size, radius or center right away.
    /// </summary>
    public static T Collider<T>(GameObject go, bool trigger) where T : Collider
    {
        T c = go.AddComponent<T>();
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>
    /// The sensor is a child of the unit that copies the unit's tag at build time, so a unit's tag
    /// must be set before its sensors are made, as Enemy does; its sphere is a trigger of the given
    /// radius.
    /// </summary>
    public static SphereCollider Sensor<T>(string name, GameObject unit, float radius) where T : Component
    {
        GameObject go = Obj(name, unit);
        go.tag = unit.tag;
        go.AddComponent<T>();
        SphereCollider c = Collider<SphereCollider>(go, true);
        c.radius = radius;
        return c;
    }

    /// <summary>The UIManager of a scene, with its music, panels and prefabs.</summary>
    static UIManager Manager(GameObject uiRoot, int taskType)
    {
        // The UIManager sits directly on the given root, and every panel below is parented to that
        // root; Battle passes the UI camera's object as the root.
        UIManager ui = Make<UIManager>("UIManager", uiRoot);
        ui.gameObject.AddComponent<AudioSource>();
        ui.backClip = Clips(7);
        // Garage and ShopScene pass 1 here, Battle passes 0.
        ui.TaskType = taskType;
        ui.UIParent = uiRoot;
        ui.Bloodshow = Obj("Bloodshow", uiRoot);
        ui.SpecificEffect = Obj("SpecificEffect", uiRoot);
        ui.clickPrefab = Host.MarkAsset(Obj("ClickGuide"));
        ui.sad = Objs("sad", 2, uiRoot);
        ui.angry = Objs("angry", 2, uiRoot);
        ui.happy = Objs("happy", 2, uiRoot);
        ui.GameScene = Obj("GameScene", uiRoot);
        ui.inGameScene = Obj("InGameScene", uiRoot);
        // The talk panels start inactive, while the tip and end panels below start active.
        ui.gameTalk = Obj("GameTalk", uiRoot, false);
        ui.talkend = Obj("TalkEnd", uiRoot, false);
        TypewriterEffect talk = ui.talkend.AddComponent<TypewriterEffect>();
        talk.nameEN = new[] { "...", "..." };
        talk.mLabel = Make<UILabel>("Line", ui.talkend);
        talk.playLabel = Make<UILabel>("Answer", ui.talkend);
        ui.assistant_select = Obj("AssistantSelect", uiRoot, false);
        ui.saveUI = Obj("SavePanel", uiRoot, false);
        ui.failTipPanel = Obj("TipPanel", uiRoot);
        ui.gamefailPanel = Obj("EndPanel", uiRoot);
        ui.failTips = Host.MarkAsset(Obj("FailTip"));
        ui.winTips = Host.MarkAsset(Obj("WinTip"));
        // Program watches for "GameWin(Clone)", the name Unity gives an instantiated copy of this
        // GameWin object, to know the win screen is showing.
        ui.GaimeWin = Host.MarkAsset(WinScreen());
        ui.GaimeFail = Host.MarkAsset(FailScreen());
        // The prompt starts inactive, shows for 3 seconds as set by desTime, and its myFather
        // points back at its own object.
        ui.propmpt = Make<Prompt>("Prompt", uiRoot, false).gameObject;
        ui.propmpt.GetComponent<Prompt>().desTime = 3f;
        ui.propmpt.GetComponent<Prompt>().myFather = ui.propmpt;
        ui.pause = Pause(uiRoot);
        ui.bank = Make<bank>("Bank", uiRoot, false).gameObject;
        ui.bank.GetComponent<bank>().playcoin = Make<UILabel>("Coins", ui.bank);
        ui.Shop = Shop(uiRoot);
        // The unlock tip prefab carries four labels that are all disabled before it is marked as
        // an asset.
        UnlockTip tip = Make<UnlockTip>("UnlockTip");
        tip.tipLabel = Makes<UILabel>("Tip", 4, tip.gameObject);
        foreach (UILabel label in tip.tipLabel) label.enabled = false;
        ui.unlockTipPrefab = Host.MarkAsset(tip.gameObject);
        ui.UnlockSuccessPrefab = Host.MarkAsset(Obj("UnlockSuccess"));
        return ui;
    }

    /// <summary>
    /// The win screen has five coin labels and three star objects, inactive by default from Objs.
    /// </summary>
    static GameObject WinScreen()
    {
        GameWin win = Make<GameWin>("GameWin");
        win.getCoins = Makes<UILabel>("Coins", 5, win.gameObject);
        win.stars = Objs("Star", 3, win.gameObject);
        win.map = Make<UISprite>("Map", win.gameObject);
        win.score = Opening(win.gameObject);
        return win.gameObject;
    }

    /// <summary>
    /// Built like WinScreen but without stars.
    /// </summary>
    static GameObject FailScreen()
    {
        GameFail1 fail = Make<GameFail1>("GameFail");
        fail.getCoins = Makes<UILabel>("Coins", 5, fail.gameObject);
        fail.map = Make<UISprite>("Map", fail.gameObject);
        fail.score = Opening(fail.gameObject);
        return fail.gameObject;
    }

    /// <summary>A screen's opening tween: at its end the screen's rest() lets its buttons act.</summary>
    static TweenPosition Opening(GameObject screen)
    {
        // The tween is left enabled, so it runs as soon as its object is live; Program's Main
        // steps frames until the title's copy turns itself off before it presses start.
        TweenPosition tween = screen.AddComponent<TweenPosition>();
        tween.eventReceiver = screen;
        tween.callWhenFinished = "rest";
        return tween;
    }

    static GameObject Pause(GameObject uiRoot)
    {
        // The pause panel starts inactive; its dialog's 0.3 second tween calls CloseGamePause on
        // the dialog when it ends.
        GameObject panel = Obj("Pause", uiRoot, false);
        GamePause pause = Make<GamePause>("Dialog", panel);
        pause.pauseTP = pause.gameObject.AddComponent<TweenPosition>();
        pause.pauseTP.duration = 0.3f;
        pause.pauseTP.eventReceiver = pause.gameObject;
        pause.pauseTP.callWhenFinished = "CloseGamePause";
        pause.pauseMusicSlider = Makes<UISlider>("Slider", 2, panel);
        // These buttons are bare named objects with no components, present so lookups by name find
        // them.
        foreach (string button in new[] { "Close", "Quit", "MainMenu", "Help" }) Obj(button, panel);
        return panel;
    }

    static GameObject Shop(GameObject uiRoot)
    {
        // The shop panel starts inactive; ShopScene switches it on, other scenes leave it off.
        Shop shop = Make<Shop>("Shop", uiRoot, false);
        // Six upgrade lines, each of five level objects, all inactive from Objs.
        shop.bloodLevel = Objs("blood", 5, shop.gameObject);
        shop.speedLevel = Objs("speed", 5, shop.gameObject);
        shop.magnetLevel = Objs("magnet", 5, shop.gameObject);
        shop.mineLevel = Objs("mine", 5, shop.gameObject);
        shop.shieldLevel = Objs("shield", 5, shop.gameObject);
        shop.fireLevel = Objs("fire", 5, shop.gameObject);
        shop.playcoin = Make<UILabel>("Coins", shop.gameObject);
        shop.buyLabe1 = Make<UILabel>("Missiles", shop.gameObject);
        shop.buyLabe2 = Make<UILabel>("Shields", shop.gameObject);
        shop.shops = Obj("Shops", shop.gameObject);
        shop.banks = Make<bank>("Banks", shop.gameObject, false).gameObject;
        shop.banks.GetComponent<bank>().playcoin = Make<UILabel>("Coins", shop.banks);
        return shop.gameObject;
    }

    /// <summary>Scene 0: the loading screen.</summary>
    static void Splash()
    {
        // Index 0 of loadEnter is the loading view and index 1 the enter view, both active
        // children of the Loading object.
        Loading loading = Make<Loading>("Loading");
        loading.loadEnter = new[] { Obj("LoadingView", loading.gameObject).transform, Obj("EnterView", loading.gameObject).transform };
        loading.LoadBar = Obj("Bar", loading.gameObject).transform;
    }

    /// <summary>Scene 1, the title: its buttons act after the opening tween.</summary>
    static void Title()
    {
        GameObject root = Obj("UI Root");
        StartUI start = Make<StartUI>("StartUI", root);
        // The Move object is marked as an asset with the StartUI's move field pointing to it,
        // while MoveParent is a live object under the UI root.
        start.move = Host.MarkAsset(Make<MOVE>("Move").gameObject);
        start.parent = Obj("MoveParent", root);
        // This is the opening tween Program's Main waits on through GameObject.Find("StartUI").
        Opening(start.gameObject);
        UIStart title = Make<UIStart>("UIStart", root);
        title.startUI = Obj("StartPanel", root);
        title.exitUI = Obj("ExitPanel", root, false);
        MainMenu menu = Make<MainMenu>("MainMenu", root);
        menu.gameObject.AddComponent<Animation>();
        // Both menu buttons start at zero scale with their scale tweens disabled.
        menu.scaleTrans = new[] { Make<TweenScale>("Button0", menu.gameObject).transform, Make<TweenScale>("Button1", menu.gameObject).transform };
        foreach (Transform button in menu.scaleTrans)
        {
            button.localScale = Vector3.zero;
            button.GetComponent<TweenScale>().enabled = false;
        }
        // The Mask and its sprite are siblings under the UI root, linked only through the mask
        // field.
        Make<Mask>("Mask", root).mask = Make<UISprite>("MaskSprite", root);
    }

    /// <summary>Scene 2, "UI": the garage (tank display with its two tween groups, refit panel with
    /// upgrades, drones, bank), the settings panel and the tank pages.</summary>
    static void Garage()
    {
        // The garage's UIManager gets task type 1, the same as the shop scene's.
        UIManager ui = Manager(Obj("UI Root"), 1);
        GameObject root = ui.UIParent;
        UIShow show = Make<UIShow>("UIShow", root);
        show.liftUI = Obj("Gift", root, false);
        show.liftButton = Obj("GiftButton", root);
        show.Bank = ui.bank;
        // The tank camera is created at the scene root, not under the UI root.
        show.tankCamera = Obj("TankCamera");
        show.RefitButton = Obj("RefitButton", root);
        show.refitShow = Obj("Refit", root, false);
        show.TankUI = Obj("TankUI", root);
        show.buyTank = Obj("BuyTank", root, false);
        show.tankPrice = Make<UILabel>("Price", show.buyTank);
        show.sprites = Makes<UISprite>("Tab", 2, root);
        show.playCoin = Make<UILabel>("Coins", root);
        show.tanks = Objs("Tank", 3, root);
        show.assistant = Objs("Drone", 3, root);
        show.selectTankUI = Obj("SelectTank", root);
        show.selectAssistUI = Obj("SelectDrone", root, false);
        // The five drone points hang under SelectDrone, which starts inactive.
        show.assistanPoint = Objs("DronePoint", 5, show.selectAssistUI);
        show.sliders = Makes<UISprite>("Bar", 4, root);
        show.tween = Make<UIPlayTween>("PlayTween", root);
        show.tween.tweenTarget = Obj("Display", root);
        // Two scale tweens on the display, 0.3 seconds each and disabled: group 0 calls
        // tweenAnimationU on UIShow when it ends, group 1 calls rest.
        for (int group = 0; group < 2; group++)
        {
            TweenScale tween = Make<TweenScale>("Tween" + group, show.tween.tweenTarget);
            tween.enabled = false;
            tween.duration = 0.3f;
            tween.tweenGroup = group;
            tween.eventReceiver = show.gameObject;
            tween.callWhenFinished = group == 0 ? "tweenAnimationU" : "rest";
        }
        show.startButton = Obj("StartButton", root);
        show.up_assistan_price = Make<UILabel>("DronePrice", root);
        // The two select buttons are made active, overriding the Objs default.
        show.selectButton = Objs("Select", 2, root, true);
        show.effect = Host.MarkAsset(Obj("UpgradeEffect"));

        selectTank upgrades = Make<selectTank>("Upgrades", show.refitShow);
        upgrades.levels = Objs("Level", 3, upgrades.gameObject);
        upgrades.tankComponent = Objs("Part", 4, upgrades.gameObject);
        // Only the first of the four part objects is active.
        upgrades.tankComponent[0].SetActive(true);
        upgrades.clickButton = Objs("Arrow", 2, upgrades.gameObject, true);
        upgrades.effect = show.effect;
        upgrades.up_tank_price = Make<UILabel>("UpgradePrice", upgrades.gameObject);
        upgrades.myUIShow = show;
        // Each tankeLeve is added to the same object as show.tanks[i], so UIShow and selectTank
        // share the three tank objects; each gets four armor and four turret children and a type
        // equal to its index.
        upgrades.tanks = new tankeLeve[3];
        for (int i = 0; i < 3; i++)
        {
            upgrades.tanks[i] = show.tanks[i].AddComponent<tankeLeve>();
            upgrades.tanks[i].tanke_Type = i;
            upgrades.tanks[i].dz = Objs("Armor", 4, show.tanks[i]);
            upgrades.tanks[i].sp = Objs("Turret", 4, show.tanks[i]);
        }
        Settings(ui);
        TankPages(root);
    }

    static void Settings(UIManager ui)
    {
        Setting setting = Make<Setting>("Setting", ui.UIParent);
        setting.lang = Makes<UISprite>("Lang", 2, setting.gameObject);
        setting.qualityOption = Makes<UISprite>("Quality", 2, setting.gameObject);
        setting.musicSlider = Makes<UISlider>("Volume", 2, setting.gameObject);
        // The two volume sliders send MusicChange and SoundChange to the UIManager's object.
        setting.musicSlider[0].functionName = "MusicChange";
        setting.musicSlider[1].functionName = "SoundChange";
        foreach (UISlider slider in setting.musicSlider) slider.eventReceiver = ui.gameObject;
        // Each text gets its own label plus CN and EN strings built from its object name, such as
        // "EN Text0".
        setting.switcher = Makes<LangBel>("Text", 2, setting.gameObject);
        foreach (LangBel text in setting.switcher)
        {
            text.label = text.gameObject.AddComponent<UILabel>();
            text.nameCN = "CN " + text.name;
            text.nameEN = "EN " + text.name;
        }
        GameQuality quality = Make<GameQuality>("GameQuality", ui.UIParent);
        quality.qualityOption = Makes<UISprite>("Option", 2, quality.gameObject);
        // The quality and mode tweens are added disabled.
        quality.qualityTT = quality.gameObject.AddComponent<TweenTransform>();
        quality.qualityTT.enabled = false;
        GameMode mode = Make<GameMode>("GameMode", ui.UIParent);
        mode.modeOption = Makes<UISprite>("Option", 2, mode.gameObject);
        mode.modeTP = mode.gameObject.AddComponent<TweenPosition>();
        mode.modeTP.enabled = false;
        foreach (string button in new[] { "Chinese", "English", "High", "Low", "Normal", "Survive" }) Obj(button, ui.UIParent);
    }

    static void TankPages(GameObject root)
    {
        SelectTanks pages = Make<SelectTanks>("SelectTanks", root);
        // Index 0 is the left page and index 1 the right; each carries a solid box collider and,
        // on the same object, the sprite at the same index in tankPageSprite.
        pages.tankPageCollider = new[] { Collider<BoxCollider>(Obj("PageLeft", pages.gameObject), false), Collider<BoxCollider>(Obj("PageRight", pages.gameObject), false) };
        pages.tankPageSprite = new[] { pages.tankPageCollider[0].gameObject.AddComponent<UISprite>(), pages.tankPageCollider[1].gameObject.AddComponent<UISprite>() };
        pages.tankPage = Makes<UISprite>("Page", 4, pages.gameObject);
        pages.PCTank = Makes<UISprite>("PageTank", 2, pages.gameObject);
        // The price label sits beside the PriceCost object, not on it.
        Make<PriceCost>("PriceCost", pages.gameObject).l = Make<UILabel>("PriceLabel", pages.gameObject);
    }

    /// <summary>Scene 3, "MapChoose".</summary>
    static void MapChoice()
    {
        Map map = Make<Map>("Map");
        // The arrows and the ten map objects are active, while the ten points, the tip and the
        // thirty star objects start inactive.
        map.mapButton = Objs("Arrow", 2, map.gameObject, true);
        map.moveMap = Obj("Strip", map.gameObject);
        map.maps = Objs("Map", 10, map.moveMap, true);
        map.map_point = Objs("Point", 10, map.gameObject);
        map.play_medal = Make<UILabel>("Medals", map.gameObject);
        map.Mapmedal = Make<UILabel>("Needed", map.gameObject);
        map.tips = Obj("Tip", map.gameObject, false);
        map.stars = Objs("Star", 30, map.gameObject);
    }

    /// <summary>Scene 14, "LoadUI".</summary>
    static void LoadScreen()
    {
        // The loading bar sprite is a separate root object, not a child of Load.
        Make<Load>("Load").loadSlide = Make<UISprite>("LoadBar");
    }

    /// <summary>Scene 15, "Shop": the shop with its bank panel; its UIManager reads the save.</summary>
    static void ShopScene()
    {
        // The shop scene builds a full UIManager and only switches its shop panel on.
        UIManager ui = Manager(Obj("UI Root"), 1);
        ui.Shop.SetActive(true);
    }

    /// <summary>The battle HUD.</summary>
    static GameScene Hud(UIManager ui, GameObject goal)
    {
        // The HUD script goes onto the UIManager's existing GameScene object, so all HUD parts are
        // children of it.
        GameScene hud = ui.GameScene.AddComponent<GameScene>();
        GameObject g = hud.gameObject;
        hud.task = Makes<UILabel>("Task", 2, g);
        // Only the first task label stays visible.
        hud.task[1].gameObject.SetActive(false);
        hud.gos = Obj("Go", g, false);
        hud.arrow = Obj("Arrow", hud.gos);
        hud.PromptPanel = Obj("ReadyPrompt", g);
        hud.skillPanel = Obj("SkillPanel", g, false);
        hud.sceneLabel = Makes<UILabel>("Count", 2, hud.skillPanel);
        hud.timeDown = Makes<UISprite>("Cooldown", 2, hud.skillPanel);
        // The HUD's ob is the goal object passed in; Battle passes the enemy tank.
        hud.ob = goal;
        hud.bloodBar = Make<UISprite>("HP", g);
        hud.guidePanel = Objs("Guide", 3, g);
        // Shield button first, skill button second; both are solid box colliders inside the skill
        // panel, which starts inactive.
        hud.skillCoolCollider = new[] { Collider<BoxCollider>(Obj("ShieldButton", hud.skillPanel), false), Collider<BoxCollider>(Obj("SkillButton", hud.skillPanel), false) };
        hud.skillCoolSprite = Objs("CoolSprite", 2, hud.skillPanel);
        Combo combo = Make<Combo>("Combo", g);
        combo.sprites = Makes<UISprite>("Digit", 3, combo.gameObject);
        combo.tweenmove = combo.gameObject.AddComponent<TweenPosition>();
        combo.tweenmove.enabled = false;
        Make<fps>("Fps", g);
        return hud;
    }

    /// <summary>The player's tank prefab of a tank type: Weapons, player, motor, controller with
    /// joystick prefabs.</summary>
    static Transform PlayerTank(int type)
    {
        // Tagged PC; its body box, centered 2 up and sized 6 by 4 by 8, matches the enemy body
        // built in Enemy.
        GameObject tank = Obj("PlayerTank");
        tank.tag = "PC";
        tank.AddComponent<Rigidbody>();
        BoxCollider body = Collider<BoxCollider>(tank, false);
        body.center = new Vector3(0, 2, 0);
        body.size = new Vector3(6, 4, 8);
        tank.AddComponent<Renderer>();
        tank.AddComponent<MaterialFlash>();
        tank.AddComponent<AudioSource>();
        player p = tank.AddComponent<player>();
        p.R = 120;
        p.nearCollider = new Collider[0];
        TankMovementMotor motor = tank.AddComponent<TankMovementMotor>();
        // Each of the four levels has an armor object feeding motor.armors and a turret holding a
        // gun 2 units up, with a muzzle 5 units ahead of the gun.
        motor.armors = new Transform[4];
        Weapons weapons = tank.AddComponent<Weapons>();
        weapons.tanke_Type = type;
        weapons.weapons = new Transform[4];
        weapons.attribute = new Attribute[4];
        weapons.dz = Objs("Armor", 4, tank);
        weapons.sp = Objs("Turret", 4, tank);
        for (int level = 0; level < 4; level++)
        {
            motor.armors[level] = weapons.dz[level].transform;
            GameObject gun = Obj("Gun" + level, weapons.sp[level]);
            gun.transform.localPosition = new Vector3(0, 2, 0);
            weapons.weapons[level] = gun.transform;
            GameObject muzzle = Obj("Muzzle", gun);
            muzzle.transform.localPosition = new Vector3(0, 0, 5);
            MuzzleFlashAnimate flash = muzzle.AddComponent<MuzzleFlashAnimate>();
            flash.fireRender = muzzle.AddComponent<Renderer>();
            // The recoil tween is disabled and runs from the gun's rest position back 0.5 along z,
            // from (0, 2, 0) to (0, 2, -0.5).
            TweenPosition recoil = gun.AddComponent<TweenPosition>();
            recoil.enabled = false;
            recoil.from = gun.transform.localPosition;
            recoil.to = recoil.from - new Vector3(0, 0, 0.5f);
            weapons.attribute[level] = new Attribute { bulletIndex = level, bulletPos = new[] { muzzle.transform }, gunTP = new[] { recoil }, muzzle = new[] { flash } };
        }
        // Both bullet positions point at the level 0 gun.
        weapons.bulletPos = new[] { weapons.weapons[0], weapons.weapons[0] };
        weapons.bulletClip = Clips(5);
        weapons.speedEffect = Objs("SpeedEffect", 4, tank);
        weapons.FireEffect = Objs("FireEffect", 4, tank);
        weapons.skillPos = new Transform[8];
        // Eight skill points spaced 8 apart across x, 40 up and 30 ahead: i = 0 gives x = (0 -
        // 3.5) * 8 = -28, and i = 7 gives 28.
        for (int i = 0; i < 8; i++)
        {
            weapons.skillPos[i] = Obj("SkillPos" + i, tank).transform;
            weapons.skillPos[i].localPosition = new Vector3((i - 3.5f) * 8, 40, 30);
        }
        weapons.shield = Obj("Shield", tank, false);
        weapons.magnetEffect = Obj("Magnet", tank, false);
        weapons.fireMat = new Material();
        weapons.flyboom = new AudioClip();
        TankMoveController controller = tank.AddComponent<TankMoveController>();
        controller.motor = motor;
        controller.character = tank.transform;
        controller.friendPoint = new[] { Obj("FriendPoint", tank).transform };
        // The stick prefab carries a GUITexture and a Joystick script; the background prefab only
        // a GUITexture.
        controller.joystickPrefabl = Host.MarkAsset(Joystick("Joystick", true));
        controller.joystickbgPrefabl = Host.MarkAsset(Joystick("JoystickBG", false));
        // The tank itself is marked as an asset only after all its parts are attached.
        Host.MarkAsset(tank);
        return tank.transform;
    }

    static GameObject Joystick(string name, bool stick)
    {
        GameObject go = Obj(name);
        go.AddComponent<GUITexture>();
        if (stick) go.AddComponent<Joystick>();
        return go;
    }

    /// <summary>The object pool with every index the scripts use.</summary>
    static ObjectBuffer Pool(GameObject poolRoot)
    {
        // The pool's parent is the pool object's own transform; Program's Active counts that
        // transform's active children by name prefix.
        ObjectBuffer pool = poolRoot.AddComponent<ObjectBuffer>();
        pool.parent = poolRoot.transform;
        // 47 slots, indexed by number; every slot gets a prefab, and indices without a special
        // case get a placeholder.
        pool.buffer = new Buffer[47];
        string[] props = { "PC_Coin", "PC_FixBox", "Prop_Shield", "Prop_Magnet" };
        string[] powerUps = { "Prop_Speed", "Prop_FirePower", "Prop_Shield", "Prop_Magnet" };
        GameObject textEffect = Host.MarkAsset(Make<SpecialEffect>("TextEffect").gameObject);
        for (int i = 0; i < pool.buffer.Length; i++)
        {
            GameObject prefab;
            int size = 3;
            // Branch order matters: bullets take 0 to 7 and 27 with 10 copies each, so the i <= 11
            // branch only sees 8 to 11; index 10 gives props[2], "Prop_Shield", and index 22 gives
            // powerUps[2], also "Prop_Shield"; every other slot holds 3.
            if (i < 8 || i == 27) { prefab = Bullet(i); size = 10; }
            else if (i <= 11) prefab = Pickup(props[i - 8], textEffect);
            else if (i >= 20 && i <= 23) prefab = Pickup(powerUps[i - 20], textEffect);
            else if (i == 12) prefab = Explosion();
            else if (i == 28 || i == 29) prefab = Decal(i);
            else if (i == 41 || i == 42) prefab = Truck(i);
            else prefab = Obj("Placeholder" + i);
            pool.buffer[i] = new Buffer { prefab = Host.MarkAsset(prefab), bufferSize = size };
        }
        return pool;
    }

    static GameObject Bullet(int index)
    {
        // Bullets are named "Bullet" plus the pool index, the prefix Program's Active("Bullet")
        // counts.
        return Make<SkillBullet>("Bullet" + index).gameObject;
    }

    static GameObject Pickup(string type, GameObject textEffect)
    {
        // Each pickup is named after its type string, which starts with "PC_" or "Prop_", the
        // prefixes Program counts as drops.
        Props prop = Make<Props>(type);
        prop.type = type;
        prop.childTransform = Obj("Model", prop.gameObject).transform;
        prop.propEffect = Objs("Effect", 1, prop.gameObject, true);
        // Every pickup receives the same textEffect object that Pool made once.
        prop.textEffect = textEffect;
        // A trigger sphere of radius 3 on the pickup itself.
        Collider<SphereCollider>(prop.gameObject, true).radius = 3;
        return prop.gameObject;
    }

    static GameObject Explosion()
    {
        GameObject go = Obj("Explosion");
        go.AddComponent<ParticleSystem>();
        go.AddComponent<CFX_AutoDestructShuriken>();
        return go;
    }

    static GameObject Truck(int index)
    {
        transport truck = Make<transport>("Truck" + index);
        truck.tag = "Transport";
        // Only the truck at index 41 goes on the enemy layer; the one at 42 keeps the default
        // layer.
        if (index == 41) truck.gameObject.layer = EnemyLayer;
        truck.moveSpeed = 20;
        truck.maxhealth = 100;
        truck.bloodBarPrefab = Host.MarkAsset(Make<UISlider>("BloodBar").gameObject);
        truck.gameObject.AddComponent<Rigidbody>();
        Collider<BoxCollider>(truck.gameObject, false).size = new Vector3(4, 4, 8);
        return truck.gameObject;
    }

    static GameObject Decal(int index)
    {
        GameObject go = Obj("Decal" + index);
        go.AddComponent<Renderer>();
        go.AddComponent<TexAnima>();
        return go;
    }

    /// <summary>An enemy unit (a tank, or infantry tagged Hum) with its gun and its wake, warning,
    /// attack and steering sensors.</summary>
    public static _npc Enemy(string name, Vector3 position, string tag = "Enemy")
    {
        // The tag defaults to Enemy and must be set before the sensors below, which copy it.
        GameObject unit = Obj(name);
        unit.tag = tag;
        unit.layer = EnemyLayer;
        unit.transform.position = position;
        // Turned 180 degrees about y, so the unit faces world -z; Battle's enemy at z 90 faces
        // back toward BirthPos, which stays at the origin.
        unit.transform.rotation = Quaternion.Euler(0, 180, 0);
        BoxCollider body = Collider<BoxCollider>(unit, false);
        body.center = new Vector3(0, 2, 0);
        body.size = new Vector3(6, 4, 8);
        unit.AddComponent<Renderer>();
        _npc npc = unit.AddComponent<_npc>();
        npc.bullet_flower = unit.AddComponent<BulletFlower>();
        npc.flash = unit.AddComponent<MaterialFlash>();
        npc.maxHealth = 100;
        npc.MoveSpeed = 10;
        npc.stopDistance = 20;
        npc.followTime = 5;
        npc.deadlySpecialEffect = new[] { Host.MarkAsset(Obj("BossExplosion")) };
        npc.destroyEffect = new[] { Host.MarkAsset(Make<SpecialEffect>("Destroyed0").gameObject), Host.MarkAsset(Make<SpecialEffect>("Destroyed1").gameObject) };
        npc.bloodBarPrefab = Host.MarkAsset(Make<UISlider>("BloodBar").gameObject);
        npc_ai ai = unit.AddComponent<npc_ai>();
        ai.npc = npc;
        // Five steering flags, with front probes 10 units to each side and 10 ahead in local
        // space.
        ai.direction = new bool[5];
        ai.leftFront = Obj("LeftFront", unit).transform;
        ai.leftFront.localPosition = new Vector3(-10, 0, 10);
        ai.rightFront = Obj("RightFront", unit).transform;
        ai.rightFront.localPosition = new Vector3(10, 0, 10);
        // Nested trigger spheres of radius 100, 60 and 45; Program stops pushing the stick once
        // the tank is closer than 35 to the enemy, inside all three.
        npc.Awake_Collider = Sensor<AwakeTrg>("Awake", unit, 100);
        npc.Warning_Collider = Sensor<WarningTrg>("Warning", unit, 60);
        npc.Attack_Collider = Sensor<AttackTrg>("Attack", unit, 45);
        // A small radius 3 trigger centered 8 ahead of the unit, at the front edge of its 8 long
        // body box.
        SphereCollider front = Sensor<moveTrig>("front", unit, 3);
        front.center = new Vector3(0, 2, 8);
        front.GetComponent<moveTrig>().npc_Direction_Trigger = Enum_AI_Trigger.Front_Trigger;
        return npc;
    }

    /// <summary>A battle level: cameras, UIManager and HUD, PlayerManager, pool, road and one enemy
    /// tank to destroy.</summary>
    static void Battle()
    {
        // The main camera sits 80 up and 60 back, pitched down 50 degrees toward the play area.
        Camera main = Make<Camera>("Main Camera");
        main.tag = "MainCamera";
        main.transform.position = new Vector3(0, 80, -60);
        main.transform.rotation = Quaternion.Euler(50, 0, 0);
        Camera uiCamera = Make<Camera>("UI Camera");
        uiCamera.orthographic = true;
        uiCamera.orthographicSize = 1;
        uiCamera.gameObject.AddComponent<UICamera>();
        // The UIManager is built on the UI camera's object with task type 0, and one kill is
        // required since the level holds a single enemy.
        UIManager ui = Manager(uiCamera.gameObject, 0);
        ui.targetKill = 1;

        // The pool is built before the enemy and the HUD.
        ObjectBuffer pool = Pool(Obj("ObjectBuffer"));
        RoadPath road = Make<RoadPath>("RoadPath");
        // One road of three trigger points at x -20, 0 and 20 on the line z = 100, ten units past
        // the enemy, each carrying changeRoad.
        road.Path = new[] { new Road { roadPath = new Transform[3] } };
        for (int i = 0; i < 3; i++)
        {
            GameObject point = Obj("RoadPoint" + i, road.gameObject);
            point.transform.position = new Vector3(-20 + 20 * i, 0, 100);
            Collider<BoxCollider>(point, true).size = new Vector3(4, 4, 4);
            point.AddComponent<changeRoad>();
            road.Path[0].roadPath[i] = point.transform;
        }
        _npc enemy = Enemy("EnemyTank", new Vector3(0, 0, 90));
        Hud(ui, enemy.gameObject);

        PlayerManager manager = Make<PlayerManager>("PlayerManager");
        manager.comboTime = 10;
        manager.mapCamera = Obj("MapCamera");
        manager.birthPos = Obj("BirthPos").transform;
        // The prefab's index equals its tank type: PlayerTank(0) to PlayerTank(2).
        manager.playerPrefab = new[] { PlayerTank(0), PlayerTank(1), PlayerTank(2) };
        manager.playerExplo = Host.MarkAsset(Obj("PlayerExplosion"));
        manager.helpers = Objs("Helper", 3, manager.gameObject);
    }
}
