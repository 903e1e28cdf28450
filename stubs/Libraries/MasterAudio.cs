// Stand-in for the MasterAudio library (DarkTonic.MasterAudio), a sound device: logs what it would play
// and keeps the muted groups.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        internal static readonly HashSet<string> mutedGroups = new HashSet<string>();
        internal static bool everythingMuted;

        public static void PlaySound(string sType, float volumePercentage = 1f) { Debug.Log("MasterAudio plays " + sType); }
        public static void MuteGroup(string sType) { mutedGroups.Add(sType); }
        public static void UnmuteGroup(string sType) { mutedGroups.Remove(sType); }
        public static void MuteEverything() { everythingMuted = true; }
    }
}
