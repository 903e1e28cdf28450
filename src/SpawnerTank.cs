/*
 * On the server, once loading opens, places one HUD marker per enemy in the level and releases
 * enemies through three spawn points. A half-second interval calls CheckSpawPointIndex while fewer
 * than four are counted, a point is free and enemies remain. Each call reserves a point and shows
 * its effect on server and clients. After 1.5 seconds it frees the point and spawns an enemy
 * there. Enemy types and levels are drawn without replacement from fixed pools. Each enemy's
 * destruction lowers the count, can drop an item, can declare victory and can restart the
 * interval.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;
using UniRx;
using UniRx.Triggers;
using System;

public class SpawnerTank : GARLAVIOTankBase 
{
    [SerializeField]
    private List<NetworkIdentity> enemy;
    public int iCountTank;
    public float time;

    public GameObject Prefab;
    public GameObject[] PointHuD;
    public int index;
    public Transform[] spawnPoints;
    public NetworkIdentity FX;

    GameObject[] TankArray;
    List<GameObject> effectSpawn = new List<GameObject>();
    /// <summary>
    /// Indices of free spawn points; an index is removed while its effect plays.
    /// </summary>
    List<int> spawnPos = new List<int>() { 0, 1, 2 };
    /// <summary>
    /// Pool of enemy prefab indices: three each of types 0 and 1, two each of types 2 and 3. Each
    /// spawn removes one entry, so ten spawns empty it.
    /// </summary>
    List<int> lNumbersTankWithType = new List<int>()
    {
        0,0,0,
        1,1,1,
        2,2,
        3,3
    };
    /// <summary>
    /// Remaining count for each level, matched by position with lLevelsTank; together the counts
    /// total ten.
    /// </summary>
    List<int> lNumbersTankWithLevel = new List<int>() { 3, 3, 2, 2 };
    /// <summary>
    /// The level of each entry of lNumbersTankWithLevel, removed with it.
    /// </summary>
    List<int> lLevelsTank = new List<int>() { 0, 1, 2, 3 };
    System.Random rd = new System.Random();
    int sumEnemy, sumEff, numberTankEnemy, sumDestroyed;

    void Start()
    {
        LoadingScene.instance.callBackOpenLoading += StartSpawn;
        // Every peer creates the effects in the same order, so an index sent by RPC names the same
        // effect everywhere.
        effectSpawn.Add(Instantiate(FX.gameObject, spawnPoints[0].position, Quaternion.identity));
        effectSpawn.Add(Instantiate(FX.gameObject, spawnPoints[1].position, Quaternion.identity));
        effectSpawn.Add(Instantiate(FX.gameObject, spawnPoints[2].position, Quaternion.identity));
    }

    void StartSpawn() 
    {
        if (!isServer) 
        {
            return;
        }
        numberTankEnemy = NumberTank(LoadScene.nameLevel);
        TankArray = new GameObject[numberTankEnemy];
        for (int i = 0; i < numberTankEnemy; i++)
        { 
            // After the loop, index is numberTankEnemy-1, the last marker, and HurtCountHUD starts
            // there.
            index = i;
            TankArray[index] = Instantiate(Prefab, PointHuD[index].transform.position, Quaternion.identity);
        }           

        WaittingForSpawn();
    }

    /// <summary>
    /// Levels 0 to 4 give 5 to 9 enemies, and any other value gives 10.
    /// </summary>
    private int NumberTank(int level) 
    {
        int iNumber = 0;
        if (level == 0)
        {
            iNumber = 5;
        }
        else if (level == 1)
        {
            iNumber = 6;
        }
        else if (level == 2)
        {
            iNumber = 7;
        }
        else if (level == 3)
        {
            iNumber = 8;
        }
        else if (level == 4)
        {
            iNumber = 9;
        }
        else 
        {
            iNumber = 10;
        }
        return iNumber;  
    }

    void WaittingForSpawn()
    {
       Observable.Interval(TimeSpan.FromSeconds(0.5))
       .TakeWhile((_) =>
       {
           // Once this check fails, TakeWhile completes the interval, and something else must call
           // WaittingForSpawn again.
           return iCountTank < 4 && spawnPos.Count > 0 && sumEnemy < numberTankEnemy;
       })
       .TakeUntilDestroy(this)
       .Subscribe(_ =>
       {
           CheckSpawPointIndex();
           // An enemy is counted when its point is reserved, before it exists.
           iCountTank++;
       });
    }    

    private void SpawnEnemy(Vector2 _position)
    {
        bool _redTank = false;

        sumEnemy++;
        int rdTank = rd.Next(0, lNumbersTankWithType.Count);
        int type = lNumbersTankWithType[rdTank];
        lNumbersTankWithType.RemoveAt(rdTank);
        GameObject _enemy = Instantiate(enemy[type].gameObject, _position, Quaternion.Euler(0.0f, 0.0f, 180.0f));
        NetworkServer.Spawn(_enemy);
       
        Enemy _enemyScript = _enemy.GetComponent(typeof(Enemy)) as Enemy;

        // For example, drawing 1 gives level 1 and lowers its count from 3 to 2. When a count
        // reaches 0, both lists drop that entry so they stay aligned.
        int rdLevelTank = rd.Next(0, lNumbersTankWithLevel.Count);
        int levelTank = lLevelsTank[rdLevelTank];
        lNumbersTankWithLevel[rdLevelTank]--;
        if(lNumbersTankWithLevel[rdLevelTank] <= 0)
        {
            lNumbersTankWithLevel.RemoveAt(rdLevelTank);
            lLevelsTank.RemoveAt(rdLevelTank);
        }
        // These spawn numbers become red tanks at level 4, which drop an item when destroyed.
        if(sumEnemy == 4 || sumEnemy == 9 || sumEnemy == 15 || sumEnemy == 16 || sumEnemy == 18 || sumEnemy == 20)
        {               
            _redTank = true;
            _enemyScript.LevelNumber = 4;
        }
        else
        {
            _enemyScript.LevelNumber = levelTank;
        }
       
        HurtCountHUD();

        _enemy.OnDestroyAsObservable().Subscribe(_ =>
        {
            if (_redTank && !_enemy.GetComponent<Enemy>().isDiedByBomb)
            {
                SpawnerItems.instance.SpawnItems();
            }

            iCountTank--;
            // The level is won when the last of its enemies is destroyed.
            if (++sumDestroyed == numberTankEnemy)
            {
                GameData.Instate.Victory();
            }
            // After the decrement, the interval is restarted only if three or more remain counted.
            if (iCountTank < 3) 
            {
                return;
            }
            WaittingForSpawn();   
        });
    }

    private void HurtCountHUD() 
    {
        // The marker at index is destroyed and index is then decreased, so markers go from last to
        // first.
        Destroy(TankArray[index--]);
    }

    public void CheckSpawPointIndex()
    {
        // sumEff caps reservations, so no more effects start than the level has enemies.
        if (sumEnemy >= numberTankEnemy || sumEff >= numberTankEnemy) 
        {
            return;
        }

        // The integer max is exclusive, so any free point can be picked.
        int index = UnityEngine.Random.Range(0, spawnPos.Count);
        int eff = spawnPos[index];
        spawnPos.RemoveAt(index);          
        effectSpawn[eff].SetActive(true);
        RpcUpdateEffect(eff);

        Observable.Timer(TimeSpan.FromSeconds(1.5f))
        .TakeUntilDestroy(this)
        .Subscribe(_ =>
        {
            spawnPos.Add(eff);
            // A count of 1 means the list had been empty, which ended the interval, so the
            // interval is restarted.
            if (spawnPos.Count == 1) 
            {
                WaittingForSpawn();
            }
            effectSpawn[eff].SetActive(false);
            RpcUpdateEffectOff(eff);
            // The effect object sits at spawnPoints[eff], so the enemy appears where the effect
            // played.
            SpawnEnemy(effectSpawn[eff].transform.position);
        });

        sumEff++;
    }

    [ClientRpc]
    void RpcUpdateEffect(int value) 
    {
        effectSpawn[value].SetActive(true);
    }

    [ClientRpc]
    void RpcUpdateEffectOff(int value)
    {
        effectSpawn[value].SetActive(false);
    }


}
