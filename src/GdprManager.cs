/*
 * On start, asks a web service whether the device is in the EEA, reads the "in_eea" field of the
 * JSON reply, and saves it as the "eea" flag that the GDPR icon and the interstitial request read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Networking;
using SimpleJSON;

class GdprManager : MonoBehaviour
{
    bool eea = true;

    void Start()
    {
        StartCoroutine(GetText());
    }

    IEnumerator GetText()
    {
        UnityWebRequest www = UnityWebRequest.Get("http://api.eea-locator.com/");
        yield return www.Send();

        // On a network error nothing is saved, so an earlier stored value stays in use.
        if (www.isError)
        {
            Debug.Log(www.error);
        }
        else
        {
            Debug.Log(www.downloadHandler.text);

            var data = JSON.Parse(www.downloadHandler.text);
            eea = data["in_eea"].AsBool;

            Debug.Log(eea);

            PlayerPrefs2.SetBool("eea", eea);
        }
        // Runs after both branches, so the request is released whether or not it failed.
        www.Dispose();
    }
}
