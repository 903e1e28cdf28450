using System;
using UniRx;
using UnityEngine;

/// <summary>
/// The four items a player uses from the HUD.
/// </summary>
public class ItemSingleton {

	private const float ItemSeconds = 10f;

	private static ItemSingleton instance;
	public static ItemSingleton Instance {
		get {
			if (instance == null) {
				instance = new ItemSingleton();
			}
			return instance;
		}
	}

	public void ItemBomb() {
		GameData.Instate.BombEnemy();
	}

	public void ItemStrong() {
		GameData.Instate.StrongBase();
	}

	/// <summary>
	/// Armoured players are tagged "PlayerArmor", which the bombs pass over, for a while.
	/// </summary>
	public void ItemAmmor() {
		foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player")) {
			player.tag = "PlayerArmor";
			Observable.Timer(TimeSpan.FromSeconds(ItemSeconds)).TakeUntilDestroy(player.transform)
				.Subscribe(_ => player.tag = "Player");
		}
	}

	/// <summary>
	/// The enemies stop for a while.
	/// </summary>
	public void ItemStun() {
		foreach (Enemy enemy in UnityEngine.Object.FindObjectsOfType<Enemy>()) {
			enemy.enabled = false;
			Observable.Timer(TimeSpan.FromSeconds(ItemSeconds)).TakeUntilDestroy(enemy)
				.Subscribe(_ => enemy.enabled = true);
		}
	}
}
