using UnityEngine;

/// <summary>
/// The menu side of multiplayer: its actions send the messages the manager acts on, and the
/// manager's messages come back to the OnMessage methods.
/// </summary>
public class MultiplayerUI : MonoBehaviour {

	void Start() {
		EventHandler.Instance.StartHost.Received += OnMessage_StartHost;
		EventHandler.Instance.ClientConnectedServer.Received += OnMessage_ClientConnectedServer;
		EventHandler.Instance.ConnectedToHost.Received += OnMessage_ConnectedToHost;
	}

	void OnDestroy() {
		EventHandler.Instance.StartHost.Received -= OnMessage_StartHost;
		EventHandler.Instance.ClientConnectedServer.Received -= OnMessage_ClientConnectedServer;
		EventHandler.Instance.ConnectedToHost.Received -= OnMessage_ConnectedToHost;
	}

	protected virtual void StartSinglePlayerMode() {
		EventHandler.Instance.StartSinglePlayerMode.Send();
	}

	protected virtual void StartMultiPlayerMode() {
		EventHandler.Instance.StartMultiPlayerMode.Send();
	}

	protected virtual void StartGame() {
		EventHandler.Instance.StartGame.Send();
	}

	protected virtual void BackToMenu() {
		EventHandler.Instance.BackToMenu.Send();
	}

	protected virtual void OnMessage_StartHost() {
	}

	protected virtual void OnMessage_ClientConnectedServer(string value) {
	}

	protected virtual void OnMessage_ConnectedToHost(string value) {
	}
}
