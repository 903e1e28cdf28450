using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Waits DelaySeconds after start, then loads the scene named SceneName. Both values are set on the
/// component.
/// </summary>
public class SplashScreen : MonoBehaviour
{
    public float DelaySeconds;
    public string SceneName;
    
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DelayTask());
    }

    IEnumerator DelayTask()
    {
        // WaitForSeconds counts scaled time, so the wait does not finish while Time.timeScale is
        // 0.
        yield return new WaitForSeconds(DelaySeconds);
        SceneManager.LoadScene(SceneName);
    }
}
