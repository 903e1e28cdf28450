/*
 * Starts the game at the splash and drives the home screen by calling its click handlers directly.
 * It then checks animator IsOpen flags, scene objects, PlayerPrefs and files in the per-test data
 * folder. Tests save PlayerPrefs or files before Home so the menus load that state. Some call
 * Engine.Reset and Home again to check what survives a restart. Network, ad and HTTP behaviour is
 * checked through NetworkServer.active, the ad request extras and a proxy pointed at a local EEA
 * server.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The start, the home screen's panels and everything reached from them.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Path prefix of the custom map cards. Cards are numbered from 1 in the order of the saved
    /// ListMap string.
    /// </summary>
    const string Card = "Canvas/MissionCustom/ListCustomMap/Map ";

    [Fact]
    public void TheSplashWaitsThenTheHomeScreenOpens()
    {
        // Set to zero first, so a later NeverSleep value can only come from the game.
        Screen.sleepTimeout = 0;
        SceneManager.LoadScene("Splash");
        Engine.RunFrame(1f / 60);
        // The scene is still Splash at 1.5 s and HomeScreen by 2.1 s, so the switch falls between
        // them.
        Wait(1.5f);
        Assert.Equal("Splash", Scene);
        Wait(0.6f);
        Assert.Equal("HomeScreen", Scene);
        Assert.True(IsOpen("Canvas/TitleHomeScreen") && IsOpen("Canvas/FooterHomeScreen"));
        Assert.False(IsOpen("Canvas/Mission"));
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.NotNull(GameObject.Find("EventSystem"));
    }

    [Fact]
    public void BackFromAMissionTheMissionListOpens()
    {
        // Marks a return from a mission, so Home opens the mission list and its footer instead of
        // the title.
        Infor.isMission = true;
        Home();
        Assert.True(IsOpen("Canvas/Mission") && IsOpen("Canvas/FooterMissionSelect"));
        Assert.False(IsOpen("Canvas/TitleHomeScreen"));
    }

    [Fact]
    public void HelpSettingsAndShopOpenAndCloseAndEscapeQuitsOnlyFromHome()
    {
        Home();
        var home = Find<BtnFooterHomeScreen>("Canvas");
        home.OnClickHelp();
        Assert.True(IsOpen("Canvas/HelpPop"));
        Assert.False(IsOpen("Canvas/TitleHomeScreen"));
        // After the 1.1 s close, the title object is no longer active in the scene.
        Wait(1.1f);
        Assert.Null(GameObject.Find("Canvas/TitleHomeScreen"));
        // Escape while Help is open must not ask to quit.
        Engine.PressKey(KeyCode.Escape);
        Wait(0.1f);
        Assert.False(Engine.QuitRequested);
        home.OnClickBackOfHelp();
        Assert.True(IsOpen("Canvas/TitleHomeScreen"));
        Wait(1.1f);
        Assert.Null(GameObject.Find("Canvas/HelpPop"));

        home.OnClickSetting();
        Assert.True(IsOpen("Canvas/SettingPop") && IsOpen("Canvas/FooterSetting"));
        var tabs = Find<AnimationInSetting>("Canvas/SettingPop");
        tabs.ClickShake();
        Wait(0.3f);
        // The chosen Shake tab grows to full height and its button scales to 1.2, while Music
        // stays hidden.
        Assert.Equal(1, tabs.Shake.transform.localScale.y, 2);
        Assert.Equal(1.2f, tabs.BtnShake.transform.localScale.x, 2);
        Assert.False(tabs.Music.activeSelf);
        tabs.ClickMusic();
        Wait(0.3f);
        Assert.True(tabs.Music.activeSelf);
        Assert.False(tabs.Shake.activeSelf);
        home.OnClickBackOfSetting();
        Wait(1.1f);
        Assert.Null(GameObject.Find("Canvas/SettingPop"));

        home.OnClickShop();
        Assert.True(IsOpen("Canvas/ShopBG"));
        home.OnClickBackOfShop();
        Wait(1.1f);
        Assert.Null(GameObject.Find("Canvas/ShopBG"));
        // With every panel closed, Escape on the home screen asks to quit.
        Engine.PressKey(KeyCode.Escape);
        Wait(0.1f);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheCampaignOpensTheMissionListOnASinglePlayerHost()
    {
        Home();
        Menu.OnClickPlayCampaign();
        Assert.True(IsOpen("Canvas/Mission"));
        // The campaign starts a one-player host, so there is exactly one kill record and no
        // player-name labels.
        Assert.True(NetworkServer.active);
        Assert.True(Infor.isPlayedSingle);
        Assert.Single(GameData.Instate.PlayersEnemyKills);
        Assert.Null(GameObject.Find("Canvas/MultiState/NameP1"));
    }

    [Fact]
    public void LevelSelectShowsCategoriesPagesAndTheSavedLevels()
    {
        // Level 2 is saved as unlocked with two stars. Level 3 has nothing saved, so its button is
        // locked and its number hidden.
        PlayerPrefs.SetInt("LevelUnlock2", 1);
        PlayerPrefs.SetInt("NumberStar2", 2);
        Home();
        const string page = "Canvas/Mission/List/Page0/";
        Assert.True(Find<Button>(page + "Level2").enabled);
        Assert.Equal("2", Find<Text>(page + "Level2/Number").text);
        Assert.Equal("TankField", Find<Image>(page + "Level2/Icon").sprite.name);
        Assert.NotNull(GameObject.Find(page + "Level2/Star2"));
        Assert.Null(GameObject.Find(page + "Level2/Star3"));
        Assert.False(Find<Button>(page + "Level3").enabled);
        Assert.True(Find<Image>(page + "Level3/Lock").enabled);
        Assert.False(Find<Text>(page + "Level3/Number").enabled);

        var category = Find<CategoryMangerment>("Canvas/Mission");
        category.ClickNextCategory();
        Assert.Equal("Tank War", Find<Text>("Canvas/Mission/Category/Title").text);
        category.ClickPreviousCategory();
        category.ClickPreviousCategory();
        Assert.Equal("Classic", Find<Text>("Canvas/Mission/Category/Title").text);

        var pages = Find<MovementListPage>("Canvas/Mission");
        Assert.False(pages.btnPrevious.interactable);
        // The list is moved off its y position first. After paging, both pages must share one y,
        // as checked below.
        GameObject.Find("Canvas/Mission/List").transform.localPosition = new Vector3(0, 100, 0);
        pages.ClickNext();
        Assert.True(pages.btnPrevious.interactable && pages.btnNext.interactable);
        Wait(0.6f);
        // The second Next reaches the last page and disables Next. After the slide the list sits
        // at x -2560.
        pages.ClickNext();
        Assert.False(pages.btnNext.interactable);
        Wait(0.6f);
        Assert.Equal(-2560, GameObject.Find("Canvas/Mission/List").transform.localPosition.x, 1);
        Assert.Equal(GameObject.Find("Canvas/Mission/List/Page1").transform.position.y, GameObject.Find("Canvas/Mission/List/Page0").transform.position.y, 1);
        // Two Previous steps go back to the first page and disable Previous again.
        pages.ClickPrevious();
        pages.ClickPrevious();
        Assert.False(pages.btnPrevious.interactable);
    }

    /// <summary>
    /// Builds a 24-byte header and nothing more: a fixed 16-byte prefix, then width and height as
    /// 32-bit values at offsets 16 and 20. HostToNetworkOrder makes BitConverter emit them
    /// big-endian on a little-endian host.
    /// </summary>
    static byte[] Png(int width, int height)
    {
        var png = new byte[24];
        new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }.CopyTo(png, 0);
        BitConverter.GetBytes(IPAddress.HostToNetworkOrder(width)).CopyTo(png, 16);
        BitConverter.GetBytes(IPAddress.HostToNetworkOrder(height)).CopyTo(png, 20);
        return png;
    }

    [Fact]
    public void TheCustomMapListShowsTheSavedMapsAndDeletesThem()
    {
        PlayerPrefs.SetString("ListMap", "MapA,MapB");
        // NumberKey matches the two names in the saved list.
        ListCusomMap.NumberKey = 2;
        // Only MapA gets an image and a text file. MapB has neither, so card 2 has no sprite.
        File.WriteAllBytes(data + "MapA.png", Png(40, 30));
        File.WriteAllText(data + "MapA.txt", "1");
        Home();
        var list = Find<InstantiateListCustomMap>("Canvas/MissionCustom/ListCustomMap");
        Assert.Equal(new[] { "Map 1", "Map 2" }, list.listMap.Select(m => m.name));
        // Card 1's sprite takes the width of 40 written into the header.
        Assert.Equal(40, Find<Image>(Card + "1/Image").sprite.texture.width);
        Assert.Null(Find<Image>(Card + "2/Image").sprite);
        // The list is 386 wide per card plus 120, so two cards give 892.
        Assert.Equal(2 * 386 + 120, list.GetComponent<RectTransform>().sizeDelta.x);

        // Delete asks first. Confirming removes MapA from ListMap and deletes both its files, and
        // the remaining card becomes Map 1 with id MapB.
        Find<NameTitleCustomMap>(Card + "1").OnClickDelete();
        Assert.Equal("DO YOU WANT TO DELETE THIS MAP?", Find<Text>("Canvas/CustomSelect/AskPopup/Popup/Content").text);
        Find<AskToDelMapCustom>("Canvas/CustomSelect").OnClickOkDel();
        Wait(0.1f);
        Assert.Null(GameObject.Find("Canvas/CustomSelect/AskPopup"));
        Assert.Equal("MapB", PlayerPrefs.GetString("ListMap"));
        Assert.False(File.Exists(data + "MapA.png") || File.Exists(data + "MapA.txt"));
        Assert.Equal("Map 1", Find<Text>(Card + "1/Title").text);
        Assert.Equal("MapB", Find<IdSelectMap>(Card + "1").IdPopup);

        // Deleting the last map leaves ListMap empty and NumberKey at 0.
        Find<NameTitleCustomMap>(Card + "1").OnClickDelete();
        Find<AskToDelMapCustom>("Canvas/CustomSelect").OnClickOkDel();
        Assert.Equal("", PlayerPrefs.GetString("ListMap"));
        Assert.Equal(0, ListCusomMap.NumberKey);
    }

    [Fact]
    public void ACustomMapPlaysFromTheHomeScreen()
    {
        PlayerPrefs.SetString("ListMap", "MapA");
        Home();
        // Playing a card from home loads the Level scene in MapPlayer mode, without the level
        // label.
        Find<NameTitleCustomMap>(Card + "1").OnClickPlayCustomMap();
        Wait(1.2f);
        Assert.Equal("Level", Scene);
        Assert.Equal(CreateBoardStates.MapPlayer, Infor.stateCreateBoard);
        Assert.Null(GameObject.Find("HUD/LabelLevel"));
    }

    [Fact]
    public void TheCustomMapSceneOpensTheChosenMapForEditing()
    {
        PlayerPrefs.SetString("ListMap", "MapA,MapB");
        // MapB's saved text has two rows of two characters. Opening it builds three children under
        // the board.
        File.WriteAllText(data + "MapB.txt", "12\n01");
        Home();
        Find<LoadSceneCustomMap>("Canvas").OnClickLoadCustomMap();
        Wait(0.1f);
        Assert.Equal("CustomMap", Scene);
        // Map 2 is the second saved name, MapB.
        Find<NameTitleCustomMap>("Canvas/ListPanel/ListCustomMap/Map 2").OnClickPlayCustomMap();
        Wait(0.1f);
        Assert.Equal("MapB", ListCusomMap.KeyMap);
        Assert.Equal(3, GameObject.Find("DrawMap/Board").transform.childCount);
        Assert.Null(GameObject.Find("Canvas/ListPanel"));
        Assert.False(IsOpen("Canvas/FooterCustomSelect"));
    }

    [Fact]
    public void TheNamePopupShowsUntilANameIsTypedAndTheLabelsFollowTheSettings()
    {
        Home();
        var names = Find<SaveNamePlayer>("Canvas/SettingPop");
        // With no first name entered, OK keeps the name popup open.
        names.ClickOk();
        Assert.NotNull(GameObject.Find("Canvas/PopupSetName"));
        Find<Text>("Canvas/PopupSetName/InputFirstName").text = "Ann";
        names.SetNameFirst();
        names.ClickOk();
        Assert.Null(GameObject.Find("Canvas/PopupSetName"));
        Assert.Equal("Ann", Find<Text>("Canvas/SettingPop/Name").text);
        Find<Text>("Canvas/SettingPop/InputName").text = "Bob";
        names.SetName();
        Assert.Equal("Bob", Find<Text>("Canvas/NamePlayer1").text);

        // After a restart the saved name is read back: no popup, and the settings label shows the
        // name set last.
        Engine.Reset();
        Home();
        Assert.Null(GameObject.Find("Canvas/PopupSetName"));
        Assert.Equal("Bob", Find<Text>("Canvas/SettingPop/Name").text);
    }

    [Fact]
    public void WithoutALocalNetworkMultiplayerShowsTheDisconnectPopup()
    {
        Home();
        // internetReachability is still NotReachable from GameTest, so multiplayer shows
        // Disconnect and starts no host.
        Menu.OnClickPlayMulti();
        Assert.NotNull(GameObject.Find("Canvas/Disconnect"));
        Assert.False(NetworkServer.active);
        Menu.OnClickOkDisconnect();
        Assert.Null(GameObject.Find("Canvas/Disconnect"));
        Assert.True(IsOpen("Canvas/TitleHomeScreen"));
    }

    [Fact]
    public void OnALocalNetworkTheHostSeesPeersJoinsHostsAndGoesBack()
    {
        // A local network lets multiplayer start a host.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        GameData.Instate.NamePlayer = "Ann";
        Home();
        MultiplayerCanvasUI menu = Menu;
        menu.OnClickPlayMulti();
        Assert.True(IsOpen("Canvas/MultiState"));
        Assert.True(NetworkServer.active);
        Assert.NotNull(GameObject.Find("Canvas/MultiState/NameP1"));
        // A connecting peer adds a second kill record.
        NetworkManager.singleton.ConnectPeer("Peer");
        Assert.Equal("Peer connected", Find<Text>("Canvas/MultiState/TextMessage").text);
        Assert.Equal(2, GameData.Instate.PlayersEnemyKills.Count);
        // Joining a host opens the mission list and fills in both player-name labels.
        NetworkManager.singleton.JoinHost("Host");
        Assert.True(IsOpen("Canvas/Mission"));
        Assert.Equal("Host", Find<Text>("Canvas/MultiState/NameP2/Text").text);
        Assert.Equal("Ann", Find<Text>("Canvas/MultiState/NameP1/Text").text);
        // The host is still running 0.3 s after going back and stopped by 0.5 s. The home scene is
        // then loaded again, with a new canvas.
        menu.OnClickBackToMenu();
        Wait(0.3f);
        Assert.True(NetworkServer.active);
        Wait(0.2f);
        Assert.False(NetworkServer.active);
        Assert.NotSame(menu, Menu);
        Assert.Equal("HomeScreen", Scene);
    }

    /// <summary>
    /// Read through reflection on each use, because requests replace the stored interstitial.
    /// </summary>
    static InterstitialAd Interstitial { get { return (InterstitialAd)Get(AdmobManager.Instance, "interstitial"); } }

    [Fact]
    public void AdsRewardCoinsReloadAndAskForNonPersonalisedAdsAsSaved()
    {
        // With both flags saved as true, the ad requests carry npa set to "1".
        PlayerPrefs2.SetBool("eea", true);
        PlayerPrefs2.SetBool("eea_deny", true);
        Home();
        Assert.NotNull(GameObject.Find("Canvas/FreeCoin/Icon"));
        Find<FreeCoin>("Canvas/FreeCoin").ClickToWatch();
        // Watching the reward adds 100 coins, from zero, and a new reward video is loaded.
        Assert.Equal(100, GameData.Instate.Coin);
        Assert.True(AdmobManager.Instance.IsRewardLoaded());
        Assert.Equal("1", RewardBasedVideoAd.Instance.request.Extras["npa"]);
        InterstitialAd shown = Interstitial;
        Assert.Equal("1", shown.request.Extras["npa"]);
        AdmobManager.Instance.ShowInterstitial();
        // The interstitial kept before showing records one show, and a new one is loaded in its
        // place.
        Assert.Equal(1, shown.shown);
        Assert.True(AdmobManager.Instance.IsInterstitialLoaded());

        // With eea false, requests carry no extras. The reward request has none once eea_deny is
        // false too.
        PlayerPrefs2.SetBool("eea", false);
        AdmobManager.Instance.RequestInterstitial();
        Assert.Empty(Interstitial.request.Extras);
        PlayerPrefs2.SetBool("eea_deny", false);
        AdmobManager.Instance.ShowRewardVideo();
        Assert.Empty(RewardBasedVideoAd.Instance.request.Extras);

        RewardBasedVideoAd.Instance.loaded = false; // a load that failed
        // A click while no video is loaded requests a new one.
        Find<FreeCoin>("Canvas/FreeCoin").ClickToWatch();
        Assert.True(AdmobManager.Instance.IsRewardLoaded());
    }

    /// <summary>
    /// Alternates 10 ms of real sleep with 0.05 s of engine time, 100 times. Over at least 1 s of
    /// real time and 5 s of game time, a request on another thread can finish and be picked up in a
    /// frame.
    /// </summary>
    static void WaitForRequest()
    {
        for (int i = 0; i < 100; i++)
        {
            System.Threading.Thread.Sleep(10);
            Wait(0.05f);
        }
    }

    [Fact]
    public void TheEeaAnswerIsSavedAndShownAndAFailedRequestKeepsIt()
    {
        // The port the server got is read back from LocalEndpoint and used as the proxy, so the
        // game's request reaches this server.
        var server = EeaServer.Start(0, true);
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        Home();
        // The GDPR icon is absent until the answer arrives.
        Assert.Null(GameObject.Find("Canvas/Gdpr/Icon"));
        WaitForRequest();
        server.Stop();
        Assert.True(PlayerPrefs2.GetBool("eea"));
        Assert.NotNull(GameObject.Find("Canvas/Gdpr/Icon"));

        Engine.Reset();
        // The server is stopped and the proxy is the constructor's again, so this start's request
        // gets no answer from it. The saved EEA answer must still be true.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
        Home();
        WaitForRequest();
        Assert.True(PlayerPrefs2.GetBool("eea"));
    }

    [Fact]
    public void TheRatePromptOpensOnTheFifthStartAndRateOpensTheStore()
    {
        // Each start with firstRunGame true adds one to the count. This start makes it 5 and shows
        // nothing; the next makes it 6 and opens the prompt.
        PlayerPrefs.SetInt("RateStar", 4);
        Home();
        Assert.False(IsOpen("Canvas/RatePop"));
        Engine.Reset();
        // firstRunGame is static and is not restored by Engine.Reset, so it is set again to count
        // the second start.
        SetStatic(typeof(RateStar), "firstRunGame", true);
        Home();
        Assert.True(IsOpen("Canvas/RatePop"));
        Assert.Equal(6, PlayerPrefs.GetInt("RateStar"));
        var rate = Find<RateStar>("Canvas/RatePop");
        rate.OnClickLater();
        Assert.False(IsOpen("Canvas/RatePop"));
        // The store address depends on the platform. Android builds it from the bundle identifier,
        // and iPhone from RateButton's AppleId.
        Application.platform = RuntimePlatform.Android;
        rate.OnClickRate();
        Assert.Equal(1, PlayerPrefs.GetInt("IsRated"));
        Assert.Equal("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier, Application.lastURL);
        Application.platform = RuntimePlatform.IPhonePlayer;
        rate.OnClickRate();
        Assert.Equal("https://itunes.apple.com/us/app/id" + rate.GetComponent<RateButton>().AppleId, Application.lastURL);
    }

    [Fact]
    public void TheSmallParts()
    {
        Home();
        Transform gear = GameObject.Find("Canvas/Loading/Gear").transform;
        // The loading gear's angle must change over a tenth of a second.
        float angle = gear.rotation.eulerAngles.z;
        Wait(0.1f);
        Assert.NotEqual(angle, gear.rotation.eulerAngles.z);
        // Over two seconds, the button's light effect distance goes above 5 and stays under 10.5.
        var light = Find<EffectLight>("Canvas/BtnCampaign");
        Wait(0.5f);
        Assert.True(light.effectDistance.x > 5);
        Wait(1.5f);
        Assert.True(light.effectDistance.x < 10.5f);

        var footer = Find<Animator>("Canvas/FooterSetting");
        // The first click opens the footer, and the next UpdateState makes it block raycasts. A
        // second click makes it non-interactable at once, while blocksRaycasts turns off only at
        // the following UpdateState.
        Find<MenuManagerFooter>("Canvas").OnClickButton(footer);
        Find<ManageFooter>("Canvas/FooterSetting").UpdateState();
        Assert.True(footer.GetBool("IsOpen") && footer.GetComponent<CanvasGroup>().blocksRaycasts);
        Find<MenuManagerFooter>("Canvas").OnClickButton(footer);
        Assert.False(footer.GetComponent<CanvasGroup>().interactable);
        Find<ManageFooter>("Canvas/FooterSetting").UpdateState();
        Assert.False(footer.GetComponent<CanvasGroup>().blocksRaycasts);

        Assert.Equal(20, new GameObject("Label").AddComponent<TextMeshCustom>().SortingOrder);
        var output = new StringWriter();
        // Console output is captured to check CLog's format, the caller's class name in brackets
        // before the message, and is then set back to standard output.
        Console.SetOut(output);
        CLog.Log(this, "logged");
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Equal("[MenuTests] logged", output.ToString().Trim());
        // Ticks divided by 10000 gives milliseconds. NowMilliseconds is read first, so it may be
        // up to a second behind DateTime.Now but never ahead.
        Assert.InRange(Utility.NowMilliseconds - DateTime.Now.Ticks / 10000, -1000, 0);
        // A stored int of 2 is not read as true by GetBool, but after SetBool(true) the same key
        // reads as true.
        PlayerPrefs.SetInt("flag", 2);
        Assert.False(PlayerPrefs2.GetBool("flag"));
        PlayerPrefs2.SetBool("flag", true);
        Assert.True(PlayerPrefs2.GetBool("flag"));

        var page = new GameObject("Page").AddComponent<SelectLevelPage>();
        page.NameCategory = "old";
        var select = new GameObject("Select").AddComponent<GameUI.SelectLevel.SelectLevelManager>();
        // The manager is made outside any scene, so its private page list is set by reflection.
        typeof(GameUI.SelectLevel.SelectLevelManager).GetField("selectLevelPage", Any).SetValue(select, new System.Collections.Generic.List<SelectLevelPage> { page });
        select.ChangeCategory();
        // ChangeCategory sets the page's private nameCategory, which was "old", to an empty
        // string.
        Assert.Equal("", Get(page, "nameCategory"));
    }
}
