/*
 * At startup, stops the screen from sleeping and switches on the assigned event system object.
 */
using UnityEngine;

public class ActiveCanvas : MonoBehaviour {

    [SerializeField]
    private Transform eventSystem;

    private void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        eventSystem.gameObject.SetActive(true);
    }
}
