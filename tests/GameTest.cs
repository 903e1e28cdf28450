/*
 * Base class for the game's tests. Each test object resets the simulated engine, points persistent
 * data at a fresh temp folder and puts the game's statics back to their starting values, so no
 * test sees another's saved state. Dispose resets the engine again and deletes that folder. The
 * reflection helpers read, write and call non-public members, walking up base classes until the
 * member is found. Home, PlayLevel and the Wait helpers move the game through its scenes by
 * advancing engine time. The assembly attribute turns off parallel runs because all tests share
 * these statics.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new start of the game on its own PlayerPrefs folder, with the scenes of the example host.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Scenes are registered once per process. The flag is static, so later test objects skip the
    /// call.
    /// </summary>
    private static bool registered;
    /// <summary>
    /// Each test object gets a new folder. The trailing slash lets tests build file paths by plain
    /// concatenation, as data + "MapA.png".
    /// </summary>
    protected readonly string data = Path.Combine(Path.GetTempPath(), "tanks-test-" + Guid.NewGuid()) + "/";

    protected GameTest()
    {
        if (!registered) Scenes.Register();
        registered = true;
        Engine.Reset();
        Application.persistentDataPath = data;
        Application.platform = RuntimePlatform.LinuxPlayer;
        Application.internetReachability = NetworkReachability.NotReachable;
        // Requests that use HttpClient's default proxy go to this local address. The EEA test in
        // MenuTests swaps in its own server's port.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
        Infor.isMission = Infor.isOpenLoadingPopup = Infor.isPlayedSingle = false;
        Infor.isOpenLoadingDefaul = true;
        Infor.stateCreateBoard = CreateBoardStates.HomeScreenPlay;
        Infor.currentScene = CurrentScene.Level;
        LoadScene.nameLevel = 0;
        // Statics that outlive a scene load are set back here: the first-run flag, the category
        // index and list, the GameData and OptionSingleton singletons, the rewarded ad instance
        // and the muted audio groups.
        SetStatic(typeof(RateStar), "firstRunGame", true);
        SetStatic(typeof(CategoryMangerment), "_numberCurrentCategory", 0);
        ((System.Collections.IList)typeof(CategoryMangerment).GetField("categoryList", Any).GetValue(null)).Clear();
        SetStatic(typeof(GameData), "instate", null);
        SetStatic(typeof(OptionSingleton), "instance", null);
        GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
        DarkTonic.MasterAudio.MasterAudio.mutedGroups.Clear();
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(data, true);
    }

    protected const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// The field must be found on the given type itself. A wrong name makes GetField return null,
    /// and SetValue then throws NullReferenceException.
    /// </summary>
    protected static void SetStatic(Type type, string field, object value) { type.GetField(field, Any).SetValue(null, value); }

    protected static object Get(object target, string field)
    {
        Type t = target.GetType();
        while (t.GetField(field, Any) == null) t = t.BaseType;
        return t.GetField(field, Any).GetValue(target);
    }

    /// <summary>Calls a method as a button or the engine would, private ones too.</summary>
    protected static void Call(object target, string method, params object[] args)
    {
        Type t = target.GetType();
        while (t.GetMethod(method, Any | BindingFlags.DeclaredOnly) == null) t = t.BaseType;
        t.GetMethod(method, Any | BindingFlags.DeclaredOnly).Invoke(target, args);
    }

    protected static T Find<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }

    protected static bool IsOpen(string path) { return Find<Animator>(path).GetBool("IsOpen"); }

    protected static void Wait(float seconds) { Engine.Run(seconds); }

    /// <summary>Long waits in half-second frames.</summary>
    protected static void WaitLong(float seconds) { for (float t = 0; t < seconds; t += 0.5f) Engine.RunFrame(0.5f); }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>The player starts the game: the splash, then the home screen.</summary>
    protected void Home()
    {
        SceneManager.LoadScene("Splash");
        // One 1/60 s frame lets the Splash scene start before the timed wait. MenuTests shows the
        // scene is still Splash at 1.5 s and HomeScreen by 2.1 s, so 2.2 s is past the switch.
        Engine.RunFrame(1f / 60);
        Wait(2.2f);
    }

    protected MultiplayerCanvasUI Menu { get { return Find<MultiplayerCanvasUI>("Canvas"); } }

    /// <summary>Campaign, then the first page's level button.</summary>
    protected void PlayLevel(int button)
    {
        Home();
        Menu.OnClickPlayCampaign();
        // Gives the mission list time to open before its level button is looked up by path.
        Wait(1.2f);
        // Only the first page is used, and button is the level number on it, so PlayLevel(1)
        // clicks Level1.
        Find<LoadScene>("Canvas/Mission/List/Page0/Level" + button).ClickLoadGame();
        Wait(0.1f);
    }

    /// <summary>
    /// Searches the scene on every read, so an array kept from an earlier read can hold enemies
    /// destroyed since.
    /// </summary>
    protected static Enemy[] Enemies { get { return UnityEngine.Object.FindObjectsOfType<Enemy>(); } }

    protected static UiManager Hud { get { return UiManager.instance; } }

    protected static string Text(string path) { return Find<tk2dTextMesh>(path).text; }
}
