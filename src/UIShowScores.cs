/*
 * Builds one player's score label as a new GameObject carrying a tk2d text mesh. SetFont sets its
 * font, and ShowData reads that player's row of kills from the shared GameData and writes it into
 * the label.
 */
using UnityEngine;

/// <summary>
/// A player's row on the end popup: kills of each enemy type.
/// </summary>
public class UIShowScores {

	private readonly int playerIndex;
	private readonly tk2dTextMesh text;
	public GameObject gameobject;

	public UIShowScores(int playerIndex) {
		this.playerIndex = playerIndex;
		gameobject = new GameObject("ScorePlayer" + (playerIndex + 1));
		text = gameobject.AddComponent<tk2dTextMesh>();
	}

	public void SetFont(tk2dFontData font) {
		text.font = font;
	}

	public void ShowData() {
		// The row must already exist at playerIndex. For playerIndex 0 with kills 2, 0, 5, 1, the
		// text reads "P1", then "X2", "X0", "X5" and "X1", one per line.
		EnemyKills kills = GameData.Instate.PlayersEnemyKills[playerIndex];
		text.text = "P" + (playerIndex + 1)
			+ "\nX" + kills.numbersEnemyType_1
			+ "\nX" + kills.numbersEnemyType_2
			+ "\nX" + kills.numbersEnemyType_3
			+ "\nX" + kills.numbersEnemyType_4;
		text.Commit();
	}
}
