// The scenes, built as their scene files would hold them: objects, components and wired fields. Art is
// blank placeholders. Prefabs sit under an inactive "Prefabs" object, out of play.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            switch (scene.name)
            {
                case "Splash": Splash(); break;
                case "HomeScreen": HomeScreen(); break;
                case "Level": Level(); break;
                case "CustomMap": CustomMap(); break;
            }
        };
    }

    static void Splash()
    {
        Go("SplashScreen", null).AddComponent<SplashScreen>().Wire(new { DelaySeconds = 2f, SceneName = "HomeScreen" });
        Go("MultiplayerManager", null).AddComponent<MultiplayerManager>().Wire(new { lobbyScene = "HomeScreen", playScene = "Level" });
        Go("AdmobManager", null).AddComponent<AdmobManager>();
    }

    static void HomeScreen()
    {
        GameObject eventSystem = Go("EventSystem", null);
        eventSystem.SetActive(false);
        Transform canvas = Ui("Canvas", null, typeof(MenuManagerFooter), typeof(BtnFooterHomeScreen), typeof(PressBackToQuit),
            typeof(LoadSceneCustomMap), typeof(OnClickMapPlayer));
        canvas.gameObject.AddComponent<ActiveCanvas>().Wire(new { eventSystem = eventSystem.transform });
        canvas.GetComponent<LoadSceneCustomMap>().Wire(new { eventSystem = eventSystem.transform });
        Panel("FooterSetting", canvas).gameObject.AddComponent<ManageFooter>();
        Ui("BtnCampaign", canvas, typeof(Button), typeof(EffectLight));
        foreach (string name in new[] { "FooterHomeScreen", "TitleHomeScreen", "HelpPop", "FooterMissionSelect", "FooterMultiplay", "FooterCustomSelect", "ShopBG" })
            Panel(name, canvas);

        Transform setting = Panel("SettingPop", canvas);
        setting.gameObject.AddComponent<AnimationInSetting>().Wire(new
        {
            Music = Label("Music", setting, "MUSIC").gameObject, Shake = Label("Shake", setting, "SHAKE").gameObject,
            BtnMusic = Ui("BtnMusic", setting, typeof(Button)).gameObject, BtnShake = Ui("BtnShake", setting, typeof(Button)).gameObject,
        });
        Transform namePopup = Ui("PopupSetName", canvas);
        Label("Message", namePopup, "ENTER YOUR NAME");
        setting.gameObject.AddComponent<SaveNamePlayer>().Wire(new
        {
            name = Label("InputName", setting, ""), getName = Label("Name", setting, ""),
            fisrtName = Label("InputFirstName", namePopup, ""), popupSetName = namePopup.gameObject,
            namePlayer1 = Label("NamePlayer1", canvas, ""),
        });

        Transform multi = Panel("MultiState", canvas);
        Transform disconnect = Ui("Disconnect", canvas);
        Label("Message", disconnect, "NO LOCAL NETWORK");
        disconnect.gameObject.SetActive(false);
        canvas.gameObject.AddComponent<MultiplayerCanvasUI>().Wire(new
        {
            managerBtn = canvas.GetComponent<BtnFooterHomeScreen>(), nameP1 = Ui("NameP1", multi).gameObject, nameP2 = Ui("NameP2", multi).gameObject,
            namePlayer1 = Label("NameP1/Text", multi, ""), namePlayer2 = Label("NameP2/Text", multi, ""),
            objDisconnect = disconnect.gameObject, textMessage = Label("TextMessage", multi, ""),
        });

        LevelSelect(Panel("Mission", canvas));
        Transform custom = Panel("MissionCustom", canvas);
        CustomMapList(custom);
        AskToDelete(canvas, null);

        Curtain(canvas);
        Transform rate = Panel("RatePop", canvas);
        rate.gameObject.AddComponent<RateStar>().Wire(new { manageAnim = canvas.GetComponent<MenuManagerFooter>() });
        Ui("FreeCoin", canvas, typeof(Button)).gameObject.AddComponent<FreeCoin>().Icon = Ui("FreeCoin/Icon", canvas, typeof(Image)).gameObject;
        Transform gdpr = Ui("Gdpr", canvas, typeof(GdprButton), typeof(GdprManager));
        gdpr.GetComponent<GdprButton>().Icon = Ui("Gdpr/Icon", canvas, typeof(Image)).gameObject;
    }

    static void LevelSelect(Transform mission)
    {
        Transform list = Ui("List", mission);
        var pages = new List<PageButtonManager>();
        for (int p = 0; p < 3; p++)
        {
            Transform page = Ui("Page" + p, list);
            page.localPosition = new Vector3(1280 * p, 0, 0);
            var buttons = new List<ButtonsLevelManager>();
            for (int b = 1; b <= 12; b++)
            {
                Transform button = Ui("Level" + b, page, typeof(Button), typeof(LoadScene));
                buttons.Add(button.gameObject.AddComponent<ButtonsLevelManager>().Wire(new
                {
                    itemLock = Ui("Lock", button, typeof(Image)).gameObject, imageUnlock = Ui("Icon", button, typeof(Image)).gameObject,
                    textLevel = Label("Number", button, "").gameObject,
                    star = new[] { Ui("Star1", button, typeof(Image)).gameObject, Ui("Star2", button, typeof(Image)).gameObject, Ui("Star3", button, typeof(Image)).gameObject },
                }));
            }
            pages.Add(page.gameObject.AddComponent<PageButtonManager>().Wire(new { buttonsList = buttons }));
        }
        Transform title = Ui("Category", mission);
        var category = mission.gameObject.AddComponent<CategoryMangerment>();
        var pageList = mission.gameObject.AddComponent<MangermentPageList>();
        var movement = mission.gameObject.AddComponent<MovementListPage>();
        category.Wire(new
        {
            iconClassic = new Sprite { name = "Classic" }, iconTankField = new Sprite { name = "TankField" }, iconTankWar = new Sprite { name = "TankWar" },
            ListPage = list.gameObject, titleCategory = new[] { Label("Title", title, "") }, managermentPageList = pageList, movementListPage = movement,
        });
        pageList.Wire(new { center = Ui("Center", mission), category, movementListPage = movement, pageList = pages });
        movement.Wire(new
        {
            list = list.gameObject, btnNext = Ui("Next", mission, typeof(Button)).GetComponent<Button>(),
            btnPrevious = Ui("Previous", mission, typeof(Button)).GetComponent<Button>(), catogery = category, managermentPageList = pageList,
        });
    }

    static void CustomMapList(Transform panel)
    {
        GameObject card = Ui("Map", Prefabs(), typeof(IdSelectMap), typeof(NameTitleCustomMap), typeof(Button)).gameObject;
        Ui("Image", card.transform, typeof(Image));
        Label("Title", card.transform, "");
        GameObject list = Ui("ListCustomMap", panel).gameObject;
        list.AddComponent<InstantiateListCustomMap>().Wire(new { PrefabsCustomMap = card, Parent = list });
    }

    static AskToDelMapCustom AskToDelete(Transform canvas, DrawMap drawMap)
    {
        Transform ask = Ui("CustomSelect", canvas);
        Transform popup = Ui("AskPopup", ask);
        Label("Content", Ui("Popup", popup), "");
        popup.gameObject.SetActive(false);
        return ask.gameObject.AddComponent<AskToDelMapCustom>().Wire(new { popup = popup.gameObject, drawMap });
    }

    static void Curtain(Transform parent)
    {
        Transform curtain = Ui("Loading", parent);
        var gear = Ui("Gear", curtain).gameObject.AddComponent<RotateGear>();
        curtain.gameObject.AddComponent<LoadingScene>().Wire(new { rotation = gear, loadingTop = Ui("Top", curtain), loadingBot = Ui("Bot", curtain) });
    }

    static void Level()
    {
        GameObject camera = Go("Main Camera", null, typeof(Camera));
        camera.GetComponent<Camera>().orthographicSize = 8;
        camera.transform.position = new Vector3(0, 0, -10);
        Transform prefabs = Prefabs();
        NetworkIdentity Prefab(string name, params Type[] types) => Go(name, prefabs, types.Prepend(typeof(NetworkIdentity)).ToArray()).GetComponent<NetworkIdentity>();

        var enemies = Enumerable.Range(1, 4).Select(i => Prefab("Enemy" + i, typeof(Enemy), typeof(Collider2D))).ToList();
        enemies.ForEach(e => e.tag = "Enemy");
        NetworkIdentity spawner = Prefab("Spawner");
        spawner.gameObject.AddComponent<SpawnerTank>().Wire(new
        {
            enemy = enemies, Prefab = Go("HudTank", prefabs, typeof(tk2dSprite)), FX = Prefab("SpawnEffect"),
            PointHuD = Enumerable.Range(0, 10).Select(i => Go("Hud" + i, spawner.transform)).ToArray(),
            spawnPoints = new[] { -6f, 0f, 6f }.Select(x => { var p = Go("SpawnPoint", spawner.transform).transform; p.localPosition = new Vector3(x, 6, 0); return p; }).ToArray(),
        });
        NetworkIdentity levelManager = Prefab("LevelManager");
        levelManager.gameObject.AddComponent<SpawnerItems>().Items = new[] { Prefab("BombItem", typeof(BombItem), typeof(Collider2D)) };

        GameObject joystick = Go("Joystick", null, typeof(BoxCollider));
        GameObject keyPad = Go("KeyPad", null, typeof(BoxCollider), typeof(VCDPadBase));
        GameObject cameraJoystick = Go("CameraJoystick", null);
        joystick.transform.position = keyPad.transform.position = new Vector3(-6, -3, 0);
        joystick.GetComponent<BoxCollider>().size = keyPad.GetComponent<BoxCollider>().size = new Vector3(3, 3, 1);
        GameObject basePart = Go("Base", joystick.transform, typeof(tk2dSprite));
        joystick.AddComponent<VCAnalogJoystick2dToolKit>().Wire(new { basePart, movingPart = Go("Stick", basePart.transform, typeof(tk2dSprite)) });
        keyPad.AddComponent<VCSuiteTest>().cubeContainer = Go("Cube", keyPad.transform, typeof(tk2dSprite));
        GameObject shoot = Go("BtnShoot", null, typeof(BoxCollider));
        shoot.transform.position = new Vector3(6, -3, 0);
        shoot.AddComponent<VCButton2dToolKit>().Wire(new { upStateObject = Go("Up", shoot.transform, typeof(tk2dSprite)), pressedStateObject = Go("Pressed", shoot.transform, typeof(tk2dSprite)) });

        Go("LevelSceneManager", null).AddComponent<LevelSceneManager>().Wire(new
        {
            spawner, baseObj = Prefab("Base"), baseBrick = Prefab("BaseBrick"), baseRock = Prefab("BaseRock"), levelManager,
            JoyStick = joystick, KeyPad = keyPad, cameraJoystick,
        });
        Go("UsedJoystick", null).AddComponent<UsedJoystick>().Wire(new { JoyStick = joystick, KeyPad = keyPad, cameraJoystick });

        Transform hud = Go("HUD", null).transform;
        tk2dTextMesh Mesh(string name) => Go(name, hud, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
        GameObject Sign(string name, Transform parent, string text) { var s = Go(name, parent, typeof(tk2dTextMesh)); s.GetComponent<tk2dTextMesh>().text = text; return s; }
        GameObject Popup(string name) { var p = Sign(name, hud, name); p.transform.position = new Vector3(0, 20, 0); return p; }
        Go("Title", hud, typeof(TextMeshCustom)).GetComponent<tk2dTextMesh>().text = "STAGE";
        GameObject pause = Popup("PopupPause");
        pause.transform.position = Vector3.zero;
        pause.SetActive(false);
        GameObject victory = Popup("PopupVictory");
        Go("UiManager", null).AddComponent<UiManager>().Wire(new
        {
            PopupPause = pause, PopupUI = Popup("PopupUI"), PopupGameOver = Popup("PopupGameOver"), PopupVictory = victory,
            ButtonNext = Sign("ButtonNext", victory.transform, "NEXT"), lbLevel = Sign("LabelLevel", hud, "LEVEL"), btnControl = joystick, btnShoot = shoot,
            txtSumTank = Mesh("SumTank"), txtSumScore = Mesh("SumScore"), txtCoin = Mesh("Coin"), txtCountItemStun = Mesh("Stun"),
            txtCountItemBomb = Mesh("Bomb"), txtCountItemStrong = Mesh("Strong"), txtCountItemArmor = Mesh("Armor"),
            txtLevelCurrent = Mesh("Level"), txtStage = Mesh("Stage"), txtCountLife = Mesh("Life"), txtSeconds = Mesh("Seconds"),
            EndPosPopup = Vector3.zero, font = Go("Font", hud).AddComponent<tk2dFontData>(),
        });
        Curtain(hud);
        Go("MasterAudio", null).AddComponent<DarkTonic.MasterAudio.MasterAudio>();
        Go("ChangedScene", null).AddComponent<ChangedScene>();
        Go("Player", null, typeof(Collider2D), typeof(NetworkIdentity)).tag = "Player";
    }

    static void CustomMap()
    {
        Transform canvas = Ui("Canvas", null, typeof(MenuManagerFooter));
        Panel("FooterCustomSelect", canvas).GetComponent<Animator>().SetBool("IsOpen", true);
        Transform list = Ui("ListPanel", canvas);
        CustomMapList(list);
        GameObject drawMap = Go("DrawMap", null);
        drawMap.AddComponent<StateClickOpenList>().Wire(new { listCustomMap = list.gameObject });
        var tiles = new[] { "Brick", "Rock", "Water", "Tree" }.Select(t => Go(t, Prefabs(), typeof(tk2dSprite))).ToArray();
        AskToDelete(canvas, drawMap.AddComponent<DrawMap>().Wire(new { board = Go("Board", drawMap.transform).transform, tiles }));
        Curtain(canvas);
    }

    static Transform Prefabs()
    {
        GameObject prefabs = Go("Prefabs", null);
        prefabs.SetActive(false);
        return prefabs.transform;
    }

    static GameObject Go(string name, Transform parent, params Type[] types)
    {
        var go = new GameObject(name, types);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>A UI object; a name with '/' is made below the parent's child of that name.</summary>
    static Transform Ui(string name, Transform parent, params Type[] types)
    {
        int slash = name.LastIndexOf('/');
        if (slash >= 0) parent = parent.Find(name.Substring(0, slash));
        return Go(name.Substring(slash + 1), parent, types.Prepend(typeof(RectTransform)).ToArray()).transform;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text label = Ui(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    static Transform Panel(string name, Transform parent) { return Ui(name, parent, typeof(Animator), typeof(CanvasGroup)).transform; }

    /// <summary>Sets serialized fields by name, as the scene file does.</summary>
    static T Wire<T>(this T component, object fields) where T : Component
    {
        foreach (var p in fields.GetType().GetProperties())
        {
            Type type = component.GetType();
            while (type.GetField(p.Name, Flags) == null) type = type.BaseType;
            type.GetField(p.Name, Flags).SetValue(component, p.GetValue(fields));
        }
        return component;
    }

    const System.Reflection.BindingFlags Flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
}
