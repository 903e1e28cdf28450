/*
 * Receives the category sprite and name from SelectLevelManager through write-only properties.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelPage : MonoBehaviour {

	private Sprite imageButtons ;
	private string nameCategory = string.Empty;

	public string NameCategory{
		set{nameCategory = value;}
	}
	public Sprite ImageButtons{
		set{imageButtons = value;}
	}
}
