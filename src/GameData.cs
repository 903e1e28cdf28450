using System;
using System.Collections.ObjectModel;
using UnityEngine;

/// <summary>
/// The player's saved profile (name, coins, items, controls) and the notifications of the match.
/// </summary>
public class GameData {

	private static GameData instate;
	public static GameData Instate {
		get {
			if (instate == null) {
				instate = new GameData();
			}
			return instate;
		}
	}

	public event Action<string> NameChangedEvent;
	public event Action<int> OnArmorChangedEvent;
	public event Action<int> OnBombChangedEvent;
	public event Action<int> OnStrongChangedEvent;
	public event Action<int> OnStunChangedEvent;
	public event Action StrongBaseNotification;
	public event Action StrongBaseByEnemyNotification;
	public event Action VictoryChangeNotification;
	public event Action GameOverChangeNotification;

	/// <summary>
	/// One entry for each player in the match.
	/// </summary>
	public readonly PlayersKills PlayersEnemyKills = new PlayersKills();

	public int Life = 3;

	public string NamePlayer {
		get { return PlayerPrefs.GetString("NamePlayer"); }
		set {
			PlayerPrefs.SetString("NamePlayer", value);
			if (NameChangedEvent != null) {
				NameChangedEvent(value);
			}
		}
	}

	public int Coin {
		get { return PlayerPrefs.GetInt("Coin"); }
		set { PlayerPrefs.SetInt("Coin", value); }
	}

	/// <summary>
	/// 0 shows the keypad, 1 the joystick.
	/// </summary>
	public int Joystick {
		get { return PlayerPrefs.GetInt("Joystick"); }
		set { PlayerPrefs.SetInt("Joystick", value); }
	}

	public int Armor {
		get { return PlayerPrefs.GetInt("Armor"); }
		set { SetItem("Armor", value, OnArmorChangedEvent); }
	}

	public int Bomb {
		get { return PlayerPrefs.GetInt("Bomb"); }
		set { SetItem("Bomb", value, OnBombChangedEvent); }
	}

	public int Strong {
		get { return PlayerPrefs.GetInt("Strong"); }
		set { SetItem("Strong", value, OnStrongChangedEvent); }
	}

	public int Stun {
		get { return PlayerPrefs.GetInt("Stun"); }
		set { SetItem("Stun", value, OnStunChangedEvent); }
	}

	private void SetItem(string key, int value, Action<int> changed) {
		PlayerPrefs.SetInt(key, value);
		if (changed != null) {
			changed(value);
		}
	}

	/// <summary>
	/// Every enemy on the field dies by the bomb, so none of them drops an item.
	/// </summary>
	public void BombEnemy() {
		foreach (Enemy enemy in UnityEngine.Object.FindObjectsOfType<Enemy>()) {
			enemy.isDiedByBomb = true;
			UnityEngine.Object.Destroy(enemy.gameObject);
		}
	}

	public void StrongBase() {
		if (StrongBaseNotification != null) {
			StrongBaseNotification();
		}
	}

	public void Victory() {
		if (VictoryChangeNotification != null) {
			VictoryChangeNotification();
		}
	}

	public void GameOver() {
		if (GameOverChangeNotification != null) {
			GameOverChangeNotification();
		}
	}
}

/// <summary>
/// A player's kills by enemy type.
/// </summary>
public class EnemyKills {
	public int numbersEnemyType_1;
	public int numbersEnemyType_2;
	public int numbersEnemyType_3;
	public int numbersEnemyType_4;
}

/// <summary>
/// Adding a player raises OnAdd with the new index as the sender.
/// </summary>
public class PlayersKills : Collection<EnemyKills> {
	public event System.EventHandler OnAdd;

	protected override void InsertItem(int index, EnemyKills item) {
		base.InsertItem(index, item);
		if (OnAdd != null) {
			OnAdd(index, EventArgs.Empty);
		}
	}
}
