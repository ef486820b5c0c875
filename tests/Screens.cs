using UnityEngine;
using static Scenes;

/// <summary>The menu scenes' objects, as their scene files would hold them.</summary>
public static class Screens
{
    public static StartUI Title()
    {
        GameObject root = Obj("UI Root");
        StartUI start = Make<StartUI>("StartUI", root);
        start.move = Host.MarkAsset(Make<MOVE>("Move").gameObject);
        start.parent = Obj("MoveParent", root);
        UIStart title = Make<UIStart>("UIStart", root);
        title.startUI = Obj("StartPanel", root);
        title.exitUI = Obj("ExitPanel", root, false);
        MainMenu menu = Make<MainMenu>("MainMenu", root);
        menu.gameObject.AddComponent<Animation>();
        menu.scaleTrans = new[] { Make<TweenScale>("Button0", menu.gameObject).transform, Make<TweenScale>("Button1", menu.gameObject).transform };
        foreach (Transform button in menu.scaleTrans)
        {
            button.localScale = Vector3.zero;
            button.GetComponent<TweenScale>().enabled = false;
        }
        Make<Mask>("Mask", root).mask = Make<UISprite>("MaskSprite", root);
        Make<JoyUnitySdkDemo>("ADManager");
        return start;
    }

    public static Loading Splash()
    {
        Loading loading = Make<Loading>("Loading");
        loading.loadEnter = new[] { Obj("LoadingView", loading.gameObject).transform, Obj("EnterView", loading.gameObject).transform };
        loading.LoadBar = Obj("Bar", loading.gameObject).transform;
        return loading;
    }

    /// <summary>The garage: tank display with its two tween groups, refit panel with upgrades, drones.</summary>
    public static UIShow Garage()
    {
        UIManager ui = Manager(Obj("UI Root"), 1);
        GameObject root = ui.UIParent;
        UIShow show = Make<UIShow>("UIShow", root);
        show.liftUI = Obj("Gift", root, false);
        show.liftButton = Obj("GiftButton", root);
        show.Bank = ui.bank;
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
        show.assistanPoint = Objs("DronePoint", 5, show.selectAssistUI);
        show.sliders = Makes<UISprite>("Bar", 4, root);
        show.tween = Make<UIPlayTween>("PlayTween", root);
        show.tween.tweenTarget = Obj("Display", root);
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
        show.selectButton = Objs("Select", 2, root, true);
        show.effect = Host.MarkAsset(Obj("UpgradeEffect"));

        selectTank upgrades = Make<selectTank>("Upgrades", show.refitShow);
        upgrades.levels = Objs("Level", 3, upgrades.gameObject);
        upgrades.tankComponent = Objs("Part", 4, upgrades.gameObject);
        upgrades.tankComponent[0].SetActive(true);
        upgrades.clickButton = Objs("Arrow", 2, upgrades.gameObject, true);
        upgrades.effect = show.effect;
        upgrades.up_tank_price = Make<UILabel>("UpgradePrice", upgrades.gameObject);
        upgrades.myUIShow = show;
        upgrades.tanks = new tankeLeve[3];
        for (int i = 0; i < 3; i++)
        {
            upgrades.tanks[i] = show.tanks[i].AddComponent<tankeLeve>();
            upgrades.tanks[i].tanke_Type = i;
            upgrades.tanks[i].dz = Objs("Armor", 4, show.tanks[i]);
            upgrades.tanks[i].sp = Objs("Turret", 4, show.tanks[i]);
        }
        return show;
    }

    public static Map MapChoice()
    {
        Map map = Make<Map>("Map");
        map.mapButton = Objs("Arrow", 2, map.gameObject, true);
        map.moveMap = Obj("Strip", map.gameObject);
        map.maps = Objs("Map", 10, map.moveMap, true);
        map.map_point = Objs("Point", 10, map.gameObject);
        map.play_medal = Make<UILabel>("Medals", map.gameObject);
        map.Mapmedal = Make<UILabel>("Needed", map.gameObject);
        map.tips = Obj("Tip", map.gameObject, false);
        map.stars = Objs("Star", 30, map.gameObject);
        return map;
    }

    public static Setting Settings(UIManager ui)
    {
        Setting setting = Make<Setting>("Setting", ui.UIParent);
        setting.lang = Makes<UISprite>("Lang", 2, setting.gameObject);
        setting.qualityOption = Makes<UISprite>("Quality", 2, setting.gameObject);
        setting.musicSlider = Makes<UISlider>("Volume", 2, setting.gameObject);
        setting.musicSlider[0].functionName = "MusicChange";
        setting.musicSlider[1].functionName = "SoundChange";
        foreach (UISlider slider in setting.musicSlider) slider.eventReceiver = ui.gameObject;
        setting.switcher = Makes<LangBel>("Text", 2, setting.gameObject);
        foreach (LangBel text in setting.switcher)
        {
            text.label = text.gameObject.AddComponent<UILabel>();
            text.nameCN = "CN " + text.name;
            text.nameEN = "EN " + text.name;
        }
        GameQuality quality = Make<GameQuality>("GameQuality", ui.UIParent);
        quality.qualityOption = Makes<UISprite>("Option", 2, quality.gameObject);
        quality.qualityTT = quality.gameObject.AddComponent<TweenTransform>();
        quality.qualityTT.enabled = false;
        GameMode mode = Make<GameMode>("GameMode", ui.UIParent);
        mode.modeOption = Makes<UISprite>("Option", 2, mode.gameObject);
        mode.modeTP = mode.gameObject.AddComponent<TweenPosition>();
        mode.modeTP.enabled = false;
        foreach (string button in new[] { "Chinese", "English", "High", "Low", "Normal", "Survive" }) Obj(button, ui.UIParent);
        return setting;
    }

    public static SelectTanks TankPages()
    {
        SelectTanks pages = Make<SelectTanks>("SelectTanks");
        pages.tankPageCollider = new[] { Collider<BoxCollider>(Obj("PageLeft", pages.gameObject), false), Collider<BoxCollider>(Obj("PageRight", pages.gameObject), false) };
        pages.tankPageSprite = new[] { pages.tankPageCollider[0].gameObject.AddComponent<UISprite>(), pages.tankPageCollider[1].gameObject.AddComponent<UISprite>() };
        pages.tankPage = Makes<UISprite>("Page", 4, pages.gameObject);
        pages.PCTank = Makes<UISprite>("Tank", 2, pages.gameObject);
        return pages;
    }
}
