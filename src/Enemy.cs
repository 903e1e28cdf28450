using UnityEngine;
using UnityEngine.Networking;

public class Enemy : GARLAVIOTankBase {

	/// <summary>
	/// 0 to 3 from the spawner's bag; 4 is a red tank that drops an item.
	/// </summary>
	public int LevelNumber;

	/// <summary>
	/// Set before a bomb destroys this tank, so it drops no item.
	/// </summary>
	[HideInInspector]
	public bool isDiedByBomb;

	public void CallRpcBombPlayer() {
		RpcBombPlayer();
	}

	/// <summary>
	/// Every player without armour loses a life; with none left the game is over.
	/// </summary>
	[ClientRpc]
	void RpcBombPlayer() {
		foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player")) {
			GameData.Instate.Life--;
			if (GameData.Instate.Life <= 0) {
				GameData.Instate.GameOver();
			}
		}
	}
}
