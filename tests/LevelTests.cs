/*
 * Plays level 1 of the campaign through PlayLevel and checks the match. It covers enemy spawning,
 * the HUD counters and timer, pause, the four items, game over, victory with stars and unlocks, a
 * red tank's dropped bomb and the touch controls. Each test advances simulated time with Wait or
 * WaitLong, then reads scene objects by path or the GameData and UiManager singletons. Private
 * fields are read with Get or set by reflection to reach cases that would otherwise take minutes
 * of play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

/// <summary>The match: starting a level, the HUD, its end, the power-ups and the on-screen controls.</summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// Counts HUD tank icons by clone name. Per the first test, one icon goes away as each enemy
    /// spawns.
    /// </summary>
    static int HudIcons { get { return Object.FindObjectsOfType<Transform>().Count(t => t.name == "HudTank(Clone)"); } }

    [Fact]
    public void ALevelButtonLoadsTheFieldOpensTheCurtainAndSpawnsEnemiesInTurn()
    {
        // Joystick = 1 selects the on-screen joystick. Without it the level shows the KeyPad,
        // which TheKeypadMovesTheCube relies on.
        GameData.Instate.Joystick = 1;
        PlayLevel(1);
        Assert.Equal("Level", Scene);
        Assert.NotNull(GameObject.Find("Base(Clone)"));
        Assert.NotNull(GameObject.Find("BaseBrick(Clone)"));
        Assert.NotNull(GameObject.Find("Joystick"));
        Assert.Null(GameObject.Find("KeyPad"));
        Assert.Empty(Enemies);
        // By 3.1 s the curtain's top part has risen to y 1200 and all five waiting enemies show as
        // icons, before any has spawned.
        Wait(3.1f);
        Assert.Equal(1200, GameObject.Find("HUD/Loading/Top").transform.localPosition.y, 1);
        Assert.Equal(5, HudIcons);
        Wait(2.6f);
        Assert.NotEmpty(Enemies);
        // Icons plus live enemies stay at five, so every spawn removes exactly one icon.
        Assert.Equal(5 - Enemies.Length, HudIcons);
    }

    [Fact]
    public void TheHudCountsDownShowsTheProfileAndPauses()
    {
        GameData.Instate.Coin = 7;
        GameData.Instate.Bomb = 2;
        PlayLevel(1);
        Wait(0.1f);
        // The HUD reflects the coin and bomb counts set before loading, level 1, three lives and a
        // three-minute timer.
        Assert.Equal(new[] { "7", "1", "X3", "X2", "3:00" }, new[] { "Coin", "Level", "Life", "Bomb", "Seconds" }.Select(t => Text("HUD/" + t)));
        Wait(10);
        Assert.Equal("2:50", Text("HUD/Seconds"));
        // Kept so the check after resume can show the field holds a different interstitial object.
        object interstitial = Get(AdmobManager.Instance, "interstitial");
        Hud.PauseGame();
        // Five seconds in half-second steps is ten frames run with timeScale 0, and the timer must
        // not move.
        WaitLong(5);
        Assert.Equal("2:50", Text("HUD/Seconds"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("engine1", DarkTonic.MasterAudio.MasterAudio.mutedGroups);
        Assert.NotNull(GameObject.Find("HUD/PopupPause"));
        Hud.ReSume();
        Wait(0.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("HUD/PopupPause"));
        Assert.NotSame(interstitial, Get(AdmobManager.Instance, "interstitial"));
    }

    [Fact]
    public void EachItemLowersItsCountAndDoesItsWork()
    {
        // One of each item, so every use below must bring its count to zero.
        GameData.Instate.Bomb = GameData.Instate.Strong = GameData.Instate.Armor = GameData.Instate.Stun = 1;
        PlayLevel(1);
        // Twelve half-second frames, enough for enemies to have spawned before the stun.
        WaitLong(6);
        // Stored as an array so the same enemies can be checked again after the stun ends.
        Enemy[] stunned = Enemies;
        Hud.SetStunEnemy();
        Assert.All(stunned, e => Assert.False(e.enabled));
        Hud.SetArmor();
        Assert.Equal("PlayerArmor", GameObject.Find("Player").tag);
        Hud.SetStrongItem();
        Wait(0.1f);
        Assert.NotNull(GameObject.Find("BaseRock(Clone)"));
        Assert.Null(GameObject.Find("BaseBrick(Clone)"));
        Assert.Equal(new[] { "X0", "X0", "X0", "X1" }, new[] { "Stun", "Armor", "Strong", "Bomb" }.Select(t => Text("HUD/" + t)));
        // 10.5 s runs 21 half-second frames, long enough for the stun, armor and strong-base
        // effects to end.
        WaitLong(10.5f);
        // Where(e => e) skips enemies destroyed meanwhile, because a destroyed Unity object
        // compares as false.
        Assert.All(stunned.Where(e => e), e => Assert.True(e.enabled));
        Assert.Equal("Player", GameObject.Find("Player").tag);
        Assert.Null(GameObject.Find("BaseRock(Clone)"));
        Assert.NotNull(GameObject.Find("BaseBrick(Clone)"));
        // The private delegate is called directly so it can overlap StrongBase in both orders.
        // After each overlap ends, exactly one BaseBrick clone must remain.
        var byEnemy = (System.Action)Get(GameData.Instate, "StrongBaseByEnemyNotification");
        byEnemy();
        GameData.Instate.StrongBase();
        WaitLong(10.5f);
        GameData.Instate.StrongBase();
        byEnemy();
        WaitLong(10.5f);
        Assert.Equal(1, Object.FindObjectsOfType<Transform>().Count(t => t.name == "BaseBrick(Clone)"));
        Assert.NotEmpty(Enemies);
        Hud.SetBomb();
        Wait(0.1f);
        Assert.Empty(Enemies);
        Assert.Equal(0, GameData.Instate.Bomb);
        // With no bombs left the call does nothing, and the count stays at zero.
        Hud.SetBomb();
        Assert.Equal(0, GameData.Instate.Bomb);
    }

    [Fact]
    public void WhenTimeRunsOutTheGameIsOverWithCoinsForKills()
    {
        PlayLevel(1);
        // Two type-2 kills and one type-4 kill end as 8 coins at game over, starting from the
        // reset GameData.
        GameData.Instate.PlayersEnemyKills[0].numbersEnemyType_2 = 2;
        GameData.Instate.PlayersEnemyKills[0].numbersEnemyType_4 = 1;
        object interstitial = Get(AdmobManager.Instance, "interstitial");
        // 185 s runs 370 half-second frames, past the three-minute timer.
        WaitLong(185);
        Assert.Equal(UiManager.State.GAME_OVER, Hud.CurrentState);
        Assert.Equal(0, GameObject.Find("HUD/PopupGameOver").transform.position.y, 1);
        Assert.Equal(8, GameData.Instate.Coin);
        Assert.Contains("X2", Text("HUD/PopupUI/ScorePlayer1"));
        Assert.NotSame(interstitial, Get(AdmobManager.Instance, "interstitial"));
    }

    /// <summary>Destroys the enemies one at a time until the level is won; returns how many.</summary>
    static int WinLevel()
    {
        int destroyed = 0;
        // At most 60 rounds. The loop stops as soon as the private isVictory flag turns true.
        for (int i = 0; i < 60 && !(bool)Get(Hud, "isVictory"); i++)
        {
            // Destroy takes effect at the end of the frame, so the next Enemies read still counts
            // the enemy just destroyed. A round with no live enemy adds nothing.
            if (Enemies.Length > 0) Object.Destroy(Enemies[0].gameObject);
            destroyed += Enemies.Length > 0 ? 1 : 0;
            WaitLong(1);
        }
        return destroyed;
    }

    [Fact]
    public void VictoryWhenTheLastEnemyIsGoneThenNextLevelReplayAndHome()
    {
        PlayLevel(1);
        // Level 1 fields five enemies, the same five shown as HUD icons at the start.
        Assert.Equal(5, WinLevel());
        Assert.True((bool)Get(Hud, "isVictory"));
        Assert.NotEqual(0, GameObject.Find("HUD/PopupVictory").transform.position.y, 1);
        WaitLong(7);
        Assert.Equal(0, GameObject.Find("HUD/PopupVictory").transform.position.y, 1);
        // Winning level 1 unlocks level 2 and saves three stars for it when most of the time is
        // left.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelUnlock2"));
        Assert.Equal(3, PlayerPrefs.GetInt("NumberStar1"));
        Assert.NotNull(GameObject.Find("HUD/PopupVictory/ButtonNext"));
        Hud.NextLevel();
        Wait(0.1f);
        Assert.Equal("2", Text("HUD/Level"));
        UiManager first = Hud;
        Hud.RePlay();
        Wait(0.1f);
        // Replay loads the scene again, so UiManager.instance is a new object. The old one's bomb
        // label no longer follows GameData and still reads X0.
        Assert.NotSame(first, Hud);
        Assert.Equal("2", Text("HUD/Level"));
        GameData.Instate.Bomb = 4;
        Assert.Equal("X4", Text("HUD/Bomb"));
        Assert.Equal("X0", first.txtCountItemBomb.text);
        Hud.GoHome();
        Wait(1.2f);
        Assert.Equal("HomeScreen", Scene);
        // Going home stops the network host that the campaign started.
        Assert.False(NetworkServer.active);
    }

    [Fact]
    public void VictoryStarsFollowTheTimeLeftAndTheLastLevelHasNoNext()
    {
        PlayLevel(1);
        // Poses as the last level of the first category. For a category of 20 levels, nameLevel is
        // 19, no Next button shows and the stars are saved as NumberStar20.
        LoadScene.nameLevel = GlobalConsts.NumberLevelOfCategorys[0] - 1;
        // With these private timer values set, the victory saves two stars instead of three.
        typeof(UiManager).GetField("secondTime", Any).SetValue(Hud, 60);
        typeof(UiManager).GetField("Timer", Any).SetValue(Hud, 120f);
        GameData.Instate.Victory();
        WaitLong(4.5f);
        Assert.Null(GameObject.Find("HUD/PopupVictory/ButtonNext"));
        Assert.Equal(2, PlayerPrefs.GetInt("NumberStar" + GlobalConsts.NumberLevelOfCategorys[0]));
    }

    [Fact]
    public void ARedTankDropsABombThatClearsTheEnemiesOrHurtsThePlayers()
    {
        PlayLevel(1);
        Enemy red = null;
        // Looks for up to 20 s, in half-second steps, for an enemy with LevelNumber 4.
        for (int i = 0; i < 40 && red == null; i++)
        {
            WaitLong(0.5f);
            red = Enemies.FirstOrDefault(e => e.LevelNumber == 4);
        }
        // Destroying that enemy leaves a BombItem in the scene.
        Object.Destroy(red.gameObject);
        Wait(0.1f);
        BombItem bomb = Object.FindObjectOfType<BombItem>();
        Assert.NotNull(bomb);
        Assert.NotEmpty(Enemies);
        // Calls the private trigger handler with the player's collider, as a collision would.
        Call(bomb, "OnTriggerEnter2D", Find<Collider2D>("Player"));
        Wait(0.1f);
        Assert.Empty(Enemies);
        Assert.Null(Object.FindObjectOfType<BombItem>());

        WaitLong(3);
        // Spawns items directly so a bomb is there for an enemy to touch.
        SpawnerItems.instance.SpawnItems();
        Wait(0.1f);
        Call(Object.FindObjectOfType<BombItem>(), "OnTriggerEnter2D", Enemies[0].GetComponent<Collider2D>());
        // An enemy reaching the bomb costs the player one of three lives.
        Assert.Equal(2, GameData.Instate.Life);
        GameObject.Find("Player").tag = "PlayerArmor";
        // While the tag is PlayerArmor, the bomb takes no life.
        Enemies[0].CallRpcBombPlayer();
        Assert.Equal(2, GameData.Instate.Life);
        GameObject.Find("Player").tag = "Player";
        // Two more hits take the last two lives and end the game.
        Enemies[0].CallRpcBombPlayer();
        Enemies[0].CallRpcBombPlayer();
        Wait(0.1f);
        Assert.Equal(UiManager.State.GAME_OVER, Hud.CurrentState);
        Hud.RePlay();
        Wait(0.1f);
        // Replay resets the lives to three.
        Assert.Equal("X3", Text("HUD/Life"));
    }

    [Fact]
    public void TheJoystickFollowsATouchAndTheButtonShowsItsPress()
    {
        GameData.Instate.Joystick = 1;
        PlayLevel(1);
        Transform stick = GameObject.Find("Joystick/Base/Stick").transform;
        // Touching at x 370 and then at 470 on the same y drags the stick right, and the axis
        // reaches 1.
        Engine.Touch(new Vector2(370, 225));
        Engine.RunFrame(0.02f);
        Engine.Touch(new Vector2(470, 225));
        Engine.RunFrame(0.02f);
        Assert.Equal(1, Find<VCAnalogJoystick2dToolKit>("Joystick").AxisX);
        Assert.True(stick.localPosition.x > 0);
        // Null lifts the touch. Two frames let the stick return to the centre.
        Engine.Touch(null);
        Engine.RunFrame(0.02f);
        Engine.RunFrame(0.02f);
        Assert.Equal(0, stick.localPosition.x);
        // A touch at x 910 lands on the shoot button, which swaps its Up child for Pressed until
        // released.
        Engine.Touch(new Vector2(910, 225));
        Engine.RunFrame(0.02f);
        Assert.NotNull(GameObject.Find("BtnShoot/Pressed"));
        Assert.Null(GameObject.Find("BtnShoot/Up"));
        Engine.Touch(null);
        Engine.RunFrame(0.02f);
        Engine.RunFrame(0.02f);
        Assert.NotNull(GameObject.Find("BtnShoot/Up"));
    }

    [Fact]
    public void TheKeypadMovesTheCube()
    {
        PlayLevel(1);
        // No Joystick value is set, so the level uses the keypad.
        Transform cube = GameObject.Find("KeyPad/Cube").transform;
        // A touch held at x 330 for half a second moves the cube past x -6.5.
        Engine.Touch(new Vector2(330, 225));
        Wait(0.5f);
        Assert.True(cube.position.x < -6.5f);
    }
}
