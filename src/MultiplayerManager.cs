using UnityEngine.Networking;

/// <summary>
/// Kept across scenes. Hosts the match, alone or on the local network, loads the level when the
/// game starts and stops the host on the way back to the lobby scene.
/// </summary>
public class MultiplayerManager : NetworkLobbyManager {

	void Start() {
		EventHandler.Instance.StartSinglePlayerMode.Received += StartHostMode;
		EventHandler.Instance.StartMultiPlayerMode.Received += StartHostMode;
		EventHandler.Instance.StartGame.Received += StartGameScene;
		EventHandler.Instance.BackToMenu.Received += StopToLobby;
	}

	void OnDestroy() {
		EventHandler.Instance.StartSinglePlayerMode.Received -= StartHostMode;
		EventHandler.Instance.StartMultiPlayerMode.Received -= StartHostMode;
		EventHandler.Instance.StartGame.Received -= StartGameScene;
		EventHandler.Instance.BackToMenu.Received -= StopToLobby;
	}

	void StartHostMode() {
		if (!isNetworkActive) {
			StartHost();
		}
	}

	void StartGameScene() {
		if (NetworkServer.active) {
			GameData.Instate.Life = 3;
			ServerChangeScene(playScene);
		}
	}

	void StopToLobby() {
		if (isNetworkActive) {
			offlineScene = lobbyScene;
			StopHost();
		}
	}

	public override void OnStartHost() {
		GameData.Instate.PlayersEnemyKills.Clear();
		EventHandler.Instance.StartHost.Send();
	}

	/// <summary>
	/// Every player in the match, the host's own included, gets a row of kills.
	/// </summary>
	public override void OnServerConnect(NetworkConnection conn) {
		GameData.Instate.PlayersEnemyKills.Add(new EnemyKills());
		if (conn.connectionId != 0) {
			EventHandler.Instance.ClientConnectedServer.Send(conn.address + " connected");
		}
	}

	public override void OnClientConnect(NetworkConnection conn) {
		if (conn.connectionId != 0) {
			EventHandler.Instance.ConnectedToHost.Send(conn.address);
		}
	}
}
