using UnityEngine;

public class StateClickOpenList : MonoBehaviour {

	[SerializeField]private GameObject listCustomMap;

	/// <summary>
	/// Closes the custom-map list, back to the board.
	/// </summary>
	public void ClickBack() {
		listCustomMap.SetActive(false);
	}
}
