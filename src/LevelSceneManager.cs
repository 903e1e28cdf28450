/*
 * Sets up the level's base defences and times changes to the brick wall around the base at (2,
 * -6.5). On the server, Start creates the spawner, the base, the first brick wall and the level
 * manager. Every peer also subscribes to two GameData notifications. Strong swaps the brick for a
 * rock wall for 10 seconds, and DestroyByEnemy removes the walls and rebuilds brick after 10
 * seconds. Each handler stops the other's coroutine, so only the latest event controls the wall.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class LevelSceneManager : GARLAVIOTankBase
{
    [SerializeField] private NetworkIdentity spawner;
    [SerializeField] private NetworkIdentity baseObj;
    [SerializeField] private NetworkIdentity baseBrick;
    [SerializeField] private NetworkIdentity baseRock;
    [SerializeField] private NetworkIdentity levelManager;
    [SerializeField] private GameObject JoyStick;
    [SerializeField] private GameObject KeyPad;
    [SerializeField] private GameObject cameraJoystick;

    private GameObject BaseBrick;
    private GameObject BaseRock;
    /// <summary>
    /// Handles of the running timers, kept so a later event can stop them before it starts its own.
    /// </summary>
    private Coroutine coroutineWaitShovel;
    private Coroutine coroutineDestroyBase;

    private void Awake()
    {
    }

    private void Start()
    {        
        if (isServer)
        {
            Instantiate(spawner, Vector3.zero, Quaternion.identity);
            Instantiate(baseObj, new Vector3(2.0f, -6.5f, 0f), Quaternion.identity);
            // The brick's GameObject is kept so that later events can destroy it.
            BaseBrick = Instantiate(baseBrick, new Vector3(2.0f, -6.5f, 0f), Quaternion.identity).gameObject;
            Instantiate(levelManager, Vector3.zero, Quaternion.identity);
        }       

        // These subscriptions are made on every peer, not only the server, and are removed again
        // in OnDestroy.
        GameData.Instate.StrongBaseNotification += Strong;
        GameData.Instate.StrongBaseByEnemyNotification += DestroyByEnemy;
    }

    private void OnDestroy()
    {
        // Without these removals, GameData would keep calling handlers on a destroyed component.
        GameData.Instate.StrongBaseByEnemyNotification -= DestroyByEnemy;
        GameData.Instate.StrongBaseNotification -= Strong;
    }

    private IEnumerator WaitShovel(float waitTime)
    {
        Destroy(BaseBrick);
        BaseRock = Instantiate(baseRock, new Vector3(2.0f, -6.5f, 0f), Quaternion.identity).gameObject;

        // For example, Strong at t=0 shows rock until t=10, then brick again.
        yield return new WaitForSeconds(waitTime);
        Destroy(BaseRock);

        BaseBrick = Instantiate(baseBrick, new Vector3(2.0f, -6.5f, 0f), Quaternion.identity).gameObject;
    }

    private IEnumerator DestroyBase(float waitTime)
    {
        // BaseRock is destroyed too, because a stopped WaitShovel never reaches its own
        // Destroy(BaseRock).
        Destroy(BaseBrick);
        Destroy(BaseRock);

        yield return new WaitForSeconds(waitTime);

        BaseBrick = Instantiate(baseBrick, new Vector3(2.0f, -6.5f, 0f), Quaternion.identity).gameObject;
    }

    private void Strong()
    {
        // The walls are cleared before the coroutines stop, so a rock from an interrupted shovel
        // or a brick rebuilt by DestroyBase does not stay behind.
        Destroy(BaseBrick);
        Destroy(BaseRock);

        if (coroutineWaitShovel != null)
        {
            StopCoroutine(coroutineWaitShovel);
        }
        if (coroutineDestroyBase != null)
        {
            StopCoroutine(coroutineDestroyBase);
        }
        // Restarting gives a full 10-second rock window each time, even if a shovel is already
        // running.
        coroutineWaitShovel = StartCoroutine(WaitShovel(10.0f));
    }

    private void DestroyByEnemy()
    {
        if (coroutineDestroyBase != null)
        {
            StopCoroutine(coroutineDestroyBase);
        }
        if (coroutineWaitShovel != null)
        {
            StopCoroutine(coroutineWaitShovel);
        }
        // A running shovel is cancelled here, and DestroyBase removes the rock it left.
        coroutineDestroyBase = StartCoroutine(DestroyBase(10.0f));
    }    
}
