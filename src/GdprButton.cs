/*
 * Shows the icon only while the stored "eea" flag is true. It checks again every second, so a
 * value saved later by the location lookup shows without reloading the scene.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GdprButton : MonoBehaviour
{
    public GameObject Icon;
    // Start is called before the first frame update
    void Start()
    {
        
        checkVision();

        StartCoroutine(CheckVisionTimer2());
    }


    private void checkVision()
    {
        // An unset key reads as false, so the icon stays hidden until a lookup stores true.
        if (PlayerPrefs2.GetBool("eea"))
        {
            Icon.SetActive(true);
        }
        else
        {
            Icon.SetActive(false);
        }
    }

    private IEnumerator CheckVisionTimer2()
    {
        while (true)
        {
            checkVision();
            yield return new WaitForSeconds(1.0f);
        }

    }

  

}
