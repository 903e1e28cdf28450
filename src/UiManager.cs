/*
 * Runs the in-match interface. It shows a countdown, item counts, coins, lives and the level, and
 * turns the end of a match into a tweened game-over or victory popup. Start resets the counters
 * and subscribes to GameData and OptionSingleton events, and OnDestroy removes them again.
 * OnEnable builds one score display for each entry in PlayersEnemyKills. Update ticks the
 * 180-second countdown and ends the match at zero, while Victory waits four seconds before saving
 * unlock and star data. Both endings reach MovePopup, which pays coins for kills and disables the
 * move and shoot buttons once the tween ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;

public class UiManager : MonoBehaviour
{
    public GameObject PopupPause;
    public GameObject PopupUI;
    public GameObject PopupGameOver;
    public GameObject ButtonNext;
    public GameObject PopupVictory;
    public GameObject lbLevel;
    public GameObject btnControl;
    public GameObject btnShoot;
    public tk2dTextMesh txtSumTank;
    public tk2dTextMesh txtSumScore;
    public tk2dTextMesh txtCoin;
    public tk2dTextMesh txtCountItemStun;
    public tk2dTextMesh txtCountItemBomb;
    public tk2dTextMesh txtCountItemStrong;
    public tk2dTextMesh txtCountItemArmor;
    public tk2dTextMesh txtLevelCurrent;
    /// <summary>
    /// Kill counter that starts at 20 in Start and is lowered through AddCountDestroy.
    /// </summary>
    public int iCountDestroy;
    public int iScore;
    public tk2dTextMesh txtStage;
    public int iCoin;
    public string levelToLoad;
    public tk2dTextMesh txtCountLife;
    public tk2dTextMesh txtSeconds;
    public Vector3 EndPosPopup;
    public int TimeUp;
    public static int iScorePlayer2;
    public tk2dTextMesh txtSumTankPlayer2;
    public tk2dTextMesh txtSumScorePlayer2;
    public tk2dTextMesh txtCoinPlayer2;
    
    private float Timer;
    private Coroutine coroutineVictory;
    private BoxCollider boxControll;
    private BoxCollider boxShoot;
    /// <summary>
    /// Whole seconds left, set by CountTime as TimeUp minus elapsed seconds; WaitVictory also reads
    /// it to pick the star rating.
    /// </summary>
    private int secondTime;
    private bool isGameOver;
    private bool isVictory;
    private List<UIShowScores> uiShowScore = new List<UIShowScores>();
    /// <summary>
    /// X position for the next score display; each display added moves it 7.5 to the right, so
    /// displays sit at -8, -0.5, 7 and so on.
    /// </summary>
    private float _positionScore = -8f;
    /// <summary>
    /// Starts true and is cleared only when the victory wait ends without a game over.
    /// </summary>
    public bool isWaitVictory = true;

    private static UiManager _instance;
    /// <summary>
    /// Looks up the scene's UiManager on first access and caches it; it returns null if none
    /// exists.
    /// </summary>
    public static UiManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<UiManager>();
            }

            return _instance;
        }
    }

    public enum State
    {
        PLAY,
        PAUSE,
        GAME_OVER,
        VICTORY
    };

    private State currentState;
    public State CurrentState => currentState;

    [SerializeField]
    private tk2dFontData font;
    
    void Start()
    {
        // Custom and player-made maps hide the level label; category levels show it.
        if (Infor.stateCreateBoard == CreateBoardStates.MapPlayer ||
            Infor.stateCreateBoard == CreateBoardStates.CustomMapPlay)
        {
            lbLevel.SetActive(false);
        }
        else
        {
            lbLevel.SetActive(true);
        }
        
        currentState = State.PLAY;
        AdmobManager.Instance.RequestInterstitial();
        boxShoot = btnShoot.GetComponent<BoxCollider>();
        boxControll = btnControl.GetComponent<BoxCollider>();
        // The match lasts 180 seconds; secondTime starts full and CountTime lowers it.
        TimeUp = 180;
        secondTime = TimeUp;
        isGameOver = false;
        isVictory = false;
        iScore = 0;
        iScorePlayer2 = 0;
        iCountDestroy = 20;
        txtCoin.text = string.Empty + GameData.Instate.Coin;
        txtCoin.Commit();
        // Shows the level number within its category: nameLevel 10 in a category with Id 10
        // displays 1.
        txtLevelCurrent.text = string.Empty + (LoadScene.nameLevel + 1 - CategoryMangerment.CurrentCategory.Id);
        txtLevelCurrent.Commit();
        txtStage.text = string.Empty + (LoadScene.nameLevel + 1 - CategoryMangerment.CurrentCategory.Id);
        txtStage.Commit();
        txtCountLife.text = "X" + GameData.Instate.Life;
        txtCountLife.Commit();
       
        // Fills the item labels once now, then keeps them current through the change events;
        // OnDestroy removes each subscription added here.
        UpdateArmor(GameData.Instate.Armor);
        UpdateBomb(GameData.Instate.Bomb);
        UpdateStrong(GameData.Instate.Strong);
        UpdateStun(GameData.Instate.Stun);
        GameData.Instate.OnArmorChangedEvent += UpdateArmor;
        GameData.Instate.OnBombChangedEvent += UpdateBomb;
        GameData.Instate.OnStrongChangedEvent += UpdateStrong;
        GameData.Instate.OnStunChangedEvent += UpdateStun;
        GameData.Instate.VictoryChangeNotification += Victory;
        GameData.Instate.GameOverChangeNotification += GameOver;
        OptionSingleton.Instance.PauseGame += Instance_PauseGame;
    }

    private void Instance_PauseGame(bool value)
    {
        // A timeScale of 0 also makes Time.deltaTime 0, so CountTime stops advancing the countdown
        // while paused.
        if (value == false)
        {
            Time.timeScale = 1f;
            MasterAudio.UnmuteGroup("engine1");
        }
        else if (value == true)
        {
            Time.timeScale = 0f;
            MasterAudio.MuteGroup("engine1");
        }

        PopupPause.SetActive(value);
    }

    private void OnEnable()
    {
        // If kill entries already exist, a display is built at once for each one, with its index
        // passed as sender; the OnAdd subscription is only made when the list is empty.
        if (!GameData.Instate.PlayersEnemyKills.Count.Equals(0))
        {
            for (int i = 0; i < GameData.Instate.PlayersEnemyKills.Count; i++)
            {
                PlayersEnemyKills_OnAdd(i, EventArgs.Empty);
            }
        }
        else
        {
            GameData.Instate.PlayersEnemyKills.OnAdd += PlayersEnemyKills_OnAdd;
        }
    }

    private void PlayersEnemyKills_OnAdd(object sender, EventArgs e)
    {
        // The sender must be a boxed int index; any other type makes this cast throw.
        UIShowScores script = new UIShowScores((int)sender);
        script.gameobject.transform.parent = this.PopupUI.transform;
        script.gameobject.transform.localPosition = new Vector3(_positionScore,.26f,0);
        script.SetFont(font);
        _positionScore += 7.5f;
        uiShowScore.Add(script);
    }

    private void OnDestroy()
    {
        GameData.Instate.PlayersEnemyKills.OnAdd -= PlayersEnemyKills_OnAdd;
        GameData.Instate.OnArmorChangedEvent -= UpdateArmor;
        GameData.Instate.OnBombChangedEvent -= UpdateBomb;
        GameData.Instate.OnStrongChangedEvent -= UpdateStrong;
        GameData.Instate.OnStunChangedEvent -= UpdateStun;
        GameData.Instate.VictoryChangeNotification -= Victory;
        GameData.Instate.GameOverChangeNotification -= GameOver;
        OptionSingleton.Instance.PauseGame -= Instance_PauseGame;
    }

    void Update()
    {
        txtSeconds.text = ExtentionMedthod.FloatToTimeToString(secondTime);
        txtSeconds.Commit();
        // At zero the match ends once. isGameOver is set after GameData's GameOver call, so
        // GameOver's own guard stays open if that call reaches it through the notification
        // subscribed in Start. After that neither branch runs, and after a victory the countdown
        // freezes at the time WaitVictory rates.
        if (secondTime <= 0 && !isGameOver)
        {
            secondTime = 0;
            GameData.Instate.GameOver();
            isGameOver = true;
        }
        else if (secondTime > 0 && !isGameOver
                 && !isVictory)
        {
            CountTime();
        }
    }

    /// <summary>
    /// The argument is ignored; each label reads the current count from GameData and shows it as X
    /// followed by the number.
    /// </summary>
    void UpdateArmor(int number)
    {
        txtCountItemArmor.text = "X" + GameData.Instate.Armor;
        txtCountItemArmor.Commit();
    }
    void UpdateBomb(int number)
    {
        txtCountItemBomb.text = "X" + GameData.Instate.Bomb;
        txtCountItemBomb.Commit();
    }
    void UpdateStun(int number)
    {
        txtCountItemStun.text = "X" + GameData.Instate.Stun;
        txtCountItemStun.Commit();
    }

    void UpdateStrong(int number)
    {
        txtCountItemStrong.text = "X" + GameData.Instate.Strong;
        txtCountItemStrong.Commit();
    }
    
    public void GoHome()
    {
        // GoHome, NextLevel and RePlay share this flag and nothing here clears it, so only the
        // first press of any of them acts.
        if (isClickedBtn)
        {
            return;
        }

        isClickedBtn = true;
        MasterAudio masterAudio = FindObjectOfType<MasterAudio>();
        // Moves the audio object last among its siblings and mutes all sound before the loading
        // popup closes and the menu event is sent.
        masterAudio.transform.SetAsLastSibling();
        MasterAudio.MuteEverything();
        Infor.isOpenLoadingPopup = true;
        LoadingScene.instance.ClosePopUp(() =>
           {
               EventHandler.Instance.BackToMenu.Send();
           });
    }

    public void NextLevel()
    {
        if (isClickedBtn)
        {
            return;
        }

        isClickedBtn = true;
        OptionSingleton.Instance.NextLevel();
    }

    public void GameOver()
    {
        // Runs once; later calls return at this guard.
        if (isGameOver)
            return;
        MasterAudio.PlaySound("game_lose", 1f);
        MasterAudio.MuteGroup("engine1");
        this.currentState = State.GAME_OVER;
        PopupVictory.SetActive(false);
        StartCoroutine(MovePopup(PopupGameOver));
        // Stopping the pending victory wait keeps it from later showing the victory popup or
        // saving unlock and star data.
        if (coroutineVictory != null)
        {
            StopCoroutine(coroutineVictory);
        }

        isGameOver = true;
        AdmobManager.Instance.ShowInterstitial();
    }

    public void Victory()
    {
        // The Next button is hidden on custom or player maps and on a category's last level: with
        // Id 10 and NumberLevel 20 that is nameLevel 29, shown as level 20.
        if (Infor.stateCreateBoard == CreateBoardStates.CustomMapPlay
            || Infor.stateCreateBoard == CreateBoardStates.MapPlayer
            ||
            LoadScene.nameLevel == CategoryMangerment.CurrentCategory.NumberLevel + CategoryMangerment.CurrentCategory.Id - 1)
        {
            ButtonNext.SetActive(false);
        }
      
        // The victory popup and the saved progress wait four seconds; a GameOver during that time
        // stops this coroutine.
        coroutineVictory = StartCoroutine(WaitVictory(4f));
        MasterAudio.PlaySound("game_win", 1f);
        MasterAudio.MuteGroup("engine1");
        // Setting isVictory stops the countdown in Update.
        isVictory = true;
    }

    IEnumerator WaitVictory(float timeWait)
    {
        yield return new WaitForSeconds(timeWait);
        if (!isGameOver)
        {
            isWaitVictory = false;
        }
        StartCoroutine(MovePopup(PopupVictory));
        // Unlocks the next level and rates this one; for nameLevel 4 it writes the keys
        // LevelUnlock6 and NumberStar5.
        PlayerPrefs.SetInt("LevelUnlock" + (LoadScene.nameLevel + 2), 1);
        // 100 or more seconds left earns 3 stars, 50 to 99 earns 2, 20 to 49 earns 1 and below 20
        // earns 0; for example, 75 seconds left gives 2.
        if (secondTime >= 100)
        {
            PlayerPrefs.SetInt("NumberStar" + (LoadScene.nameLevel + 1), 3);
        }
        else if (secondTime < 100 && secondTime >= 50)
        {
            PlayerPrefs.SetInt("NumberStar" + (LoadScene.nameLevel + 1), 2);
        }
        else if (secondTime < 50 && secondTime >= 20)
        {
            PlayerPrefs.SetInt("NumberStar" + (LoadScene.nameLevel + 1), 1);
        }
        else if (secondTime < 20)
        {
            PlayerPrefs.SetInt("NumberStar" + (LoadScene.nameLevel + 1), 0);
        }
        
    }

    IEnumerator MovePopup(GameObject popup)
    {
        // Pays coins weighted by enemy type from the first player's kills only: 3, 2, 1 and 0
        // kills of types 1 to 4 add 3+4+3+0 = 10. It needs at least one kill entry, and both
        // endings pay through here.
        GameData.Instate.Coin +=
            GameData.Instate.PlayersEnemyKills[0].numbersEnemyType_1 * 1
            + GameData.Instate.PlayersEnemyKills[0].numbersEnemyType_2 * 2
            + GameData.Instate.PlayersEnemyKills[0].numbersEnemyType_3 * 3
            + GameData.Instate.PlayersEnemyKills[0].numbersEnemyType_4 * 4;
        // The popup and PopupUI start moving after 1.5 seconds and arrive 1 second later; only the
        // completion of the PopupUI tween disables the controls and reveals the scores.
        popup.transform.DOMove(EndPosPopup, 1f).SetDelay(1.5f);
        PopupUI.transform.DOMove(EndPosPopup, 1f).SetDelay(1.5f).OnComplete(() =>
        {
            if (Infor.isPlayedSingle)
            {
                AdmobManager.Instance.ShowInterstitial();
            }
            boxControll.enabled = false;
            boxShoot.enabled = false;
            foreach (var script in uiShowScore)
            {
                script.ShowData();
            }
           
        });
        // The coroutine yields once and ends; the tweens run on by themselves.
        yield return 0;
    }

    public void PauseGame()
    {
        MasterAudio.MuteGroup("engine1");
        OptionSingleton.Instance.Pause = true;
    }

    public void ReSume()
    {
        // An interstitial is shown only in single play and only if the game was actually paused.
        if (Infor.isPlayedSingle && OptionSingleton.Instance.Pause)
        {
            AdmobManager.Instance.ShowInterstitial();
        }

        OptionSingleton.Instance.Pause = false;
    }

    private bool isClickedBtn;
    public void RePlay()
    {
        if (isClickedBtn)
        {
            return;
        }

        isClickedBtn = true;
      
        if (Infor.isPlayedSingle && OptionSingleton.Instance.Pause)
        {
            AdmobManager.Instance.ShowInterstitial();
        }
        // Sets the network manager's offline scene to HomeScreen and restores engine sound before
        // asking OptionSingleton to replay.
        NetworkManager.singleton.offlineScene = "HomeScreen";
        MasterAudio.UnmuteGroup("engine1");
       OptionSingleton.Instance.Replay();
    }

    public void AddCountDestroy(int iDestroy)
    {
        // Subtracts the given amount; nothing here keeps the counter from going below zero.
        iCountDestroy -= iDestroy;
    }

    public void SetStunEnemy()
    {
        // Each item button uses one charge only when the count is above zero; with none left, the
        // press does nothing.
        if (GameData.Instate.Stun > 0)
        {
            ItemSingleton.Instance.ItemStun();
            GameData.Instate.Stun--;
        }
    }

    public void SetBomb()
    {
        if (GameData.Instate.Bomb > 0)
        {
            ItemSingleton.Instance.ItemBomb();
            MasterAudio.PlaySound("enemy_explode");
            GameData.Instate.Bomb--;
        }
    }

    public void SetStrongItem()
    {
        if (GameData.Instate.Strong > 0)
        {
            ItemSingleton.Instance.ItemStrong();
            GameData.Instate.Strong--;
        }
    }

    public void SetArmor()
    {
        if (GameData.Instate.Armor > 0)
        {
            ItemSingleton.Instance.ItemAmmor();
            GameData.Instate.Armor--;
        }
    }
    
    public void CountTime()
    {
        // Timer adds up scaled frame time, and the elapsed time is cut down to whole seconds:
        // after 12.7 seconds, secondTime is 180 - 12 = 168.
        Timer += Time.deltaTime;
        secondTime = TimeUp - (int)Timer;
    }

    IEnumerator WaitCountTime()
    {
        yield return new WaitForSeconds(1f);
        CountTime();
    }

    /// <summary>
    /// Adds one of the matching item to GameData and returns that item's key; an unknown value
    /// returns an empty string and changes nothing.
    /// </summary>
    private string nameItem(int value)
    {
        string result = null;
        switch (value)
        {
            case (int) ItemName.bomb:
                result = "item_bomb";
                GameData.Instate.Bomb++;
                break;
            case (int) ItemName.armor:
                result = "item_armor";
                GameData.Instate.Armor++;
                break;
            case (int)ItemName.strong:
                result = "item_strong";
                GameData.Instate.Strong++;
                break;
            case (int) ItemName.stun:
                result = "item_stun";
                GameData.Instate.Stun++;
                break;
            default:
                result = string.Empty;
                break;
        }

        return result;
    }

    #region watch_video
    [Header("Popup Watch Video")]
    public GameObject txtAsk;
    public GameObject txtReceiveItem;
    public GameObject btnVideo;
    private bool isWatchDone;
    public GameObject[] spritePlus;
    public GameObject item1;
    public GameObject textBtnWatch;
    public GameObject textBtnOK;
    public GameObject BtnCloseWatch;

    private static TweenCallback iv;

    #endregion
}
