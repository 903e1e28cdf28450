/*
 * Shows the free-coin icon only while a rewarded video is ready, and hands a click on to the ad
 * manager, which shows the video or starts a new load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FreeCoin : MonoBehaviour
{
    public GameObject Icon;
    // Start is called before the first frame update
    void Start()
    {
        checkVision();

        StartCoroutine(CheckVisionTimer());
    }


    private void checkVision()
    {
        if (AdmobManager.Instance.IsRewardLoaded())
        {
            Icon.SetActive(true);
        }
        else
        {
            Icon.SetActive(false);
        }
    }


    public void ClickToWatch()
    {
        AdmobManager.Instance.ShowRewardVideo();

    }

    IEnumerator CheckVisionTimer()
	{
		while (true)
        {

            checkVision();
            // Checks again every second as long as the object is active, so the icon appears soon
            // after a load ends.
            yield return new WaitForSeconds(1.0f);
        }
			
	}
}
