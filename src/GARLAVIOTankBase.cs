using UnityEngine.Networking;

/// <summary>
/// The networked base of the level's managers, spawners and tanks.
/// </summary>
public class GARLAVIOTankBase : NetworkBehaviour {
}
