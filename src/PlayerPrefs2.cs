/*
 * Stores booleans in PlayerPrefs as integers, 1 for true and 0 for false.
 */
using UnityEngine;

public class PlayerPrefs2
{  
    public static void SetBool(string key, bool state)
    {
        PlayerPrefs.SetInt(key, (state == true ? 1 : 0));
    }

    public static bool GetBool(string key)
    {
        int playerPref = PlayerPrefs.GetInt(key);

        // Only exactly 1 reads as true, and a missing key gives 0 and so false.
        if (playerPref == 1)
            return true;
        else
            return false;
    }
}
