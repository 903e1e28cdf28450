using System;

/// <summary>
/// The messages between the menus and the multiplayer manager.
/// </summary>
public class EventHandler {

	private static EventHandler instance;
	public static EventHandler Instance {
		get {
			if (instance == null) {
				instance = new EventHandler();
			}
			return instance;
		}
	}

	public readonly Message StartSinglePlayerMode = new Message();
	public readonly Message StartMultiPlayerMode = new Message();
	public readonly Message StartGame = new Message();
	public readonly Message BackToMenu = new Message();
	public readonly Message StartHost = new Message();
	public readonly Message<string> ClientConnectedServer = new Message<string>();
	public readonly Message<string> ConnectedToHost = new Message<string>();

	public class Message {
		public event Action Received;

		public void Send() {
			if (Received != null) {
				Received();
			}
		}
	}

	public class Message<T> {
		public event Action<T> Received;

		public void Send(T value) {
			if (Received != null) {
				Received(value);
			}
		}
	}
}
