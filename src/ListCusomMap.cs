using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The keys of the saved custom maps, kept in PlayerPrefs "ListMap" separated by commas. A key names
/// the map's picture (.png) and tiles (.txt) in persistentDataPath.
/// </summary>
public static class ListCusomMap {

	private static List<string> listCustomMap = new List<string>();

	/// <summary>
	/// The key of the map being edited.
	/// </summary>
	public static string KeyMap = string.Empty;

	public static List<string> ListCustomMap {
		get { return listCustomMap; }
	}

	public static int GetCount {
		get { return listCustomMap.Count; }
	}

	/// <summary>
	/// Counts the keys given out, so a new map gets a new one.
	/// </summary>
	public static int NumberKey {
		get { return PlayerPrefs.GetInt("NumberKey"); }
		set { PlayerPrefs.SetInt("NumberKey", value); }
	}

	public static void StringToList(string listMap) {
		listCustomMap = new List<string>(listMap.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
	}

	/// <summary>
	/// Null out of range.
	/// </summary>
	public static string GetItems(int index) {
		if (index < 0 || index >= listCustomMap.Count) {
			return null;
		}
		return listCustomMap[index];
	}

	public static void RemoveItemsList(int index) {
		listCustomMap.RemoveAt(index);
		PlayerPrefs.SetString("ListMap", string.Join(",", listCustomMap));
	}
}
