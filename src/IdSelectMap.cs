/*
 * Stores the id string of one custom map item.
 */
using UnityEngine;

public class IdSelectMap : MonoBehaviour {

	[SerializeField]private string idPopup = string.Empty;
	
	public string IdPopup{
		get{return idPopup;}
		set{idPopup = value;}
	}
}
