using System.IO;
using UnityEngine;

/// <summary>
/// The custom-map board. A map's tiles are saved beside its picture as "key.txt": one line a row, one
/// digit a cell, 0 empty and n the n-th tile prefab.
/// </summary>
public class DrawMap : MonoBehaviour {

	[SerializeField]private Transform board;
	[SerializeField]private GameObject[] tiles;

	public void CreateBoardToEdit() {
		DestroyObj.ClearChildren(board);

		string path = Application.persistentDataPath + ListCusomMap.KeyMap + ".txt";
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			path = Application.persistentDataPath + "/" + ListCusomMap.KeyMap + ".txt";
		}
		if(!File.Exists(path)) {
			return;
		}

		string[] rows = File.ReadAllLines(path);
		for(int y = 0; y < rows.Length; y++) {
			for(int x = 0; x < rows[y].Length; x++) {
				int tile = rows[y][x] - '0';
				if(tile > 0 && tile <= tiles.Length) {
					GameObject cell = Instantiate(tiles[tile - 1]);
					cell.transform.SetParent(board, false);
					cell.transform.localPosition = new Vector3(x, -y, 0);
				}
			}
		}
	}
}
