using System;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

/// <summary>
/// The match's options: pause, next level and replay.
/// </summary>
public class OptionSingleton {

	private static OptionSingleton instance;
	public static OptionSingleton Instance {
		get {
			if (instance == null) {
				instance = new OptionSingleton();
			}
			return instance;
		}
	}

	public event Action<bool> PauseGame;

	private bool pause;
	public bool Pause {
		get { return pause; }
		set {
			pause = value;
			if (PauseGame != null) {
				PauseGame(value);
			}
		}
	}

	public void NextLevel() {
		LoadScene.nameLevel++;
		Replay();
	}

	/// <summary>
	/// The server loads the level scene again, unpaused, with three lives.
	/// </summary>
	public void Replay() {
		pause = false;
		GameData.Instate.Life = 3;
		NetworkManager.singleton.ServerChangeScene(SceneManager.GetActiveScene().name);
	}
}
