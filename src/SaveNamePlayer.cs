/*
 * Handles the player name. It shows a name popup until a first name is confirmed, writes names to
 * GameData, and updates two labels through GameData's name-changed event.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveNamePlayer : MonoBehaviour {

	[SerializeField]private Text name;
	[SerializeField]private Text fisrtName;
	[SerializeField]private Text getName;
	[SerializeField]private GameObject popupSetName;
	[SerializeField]private Text namePlayer1;
	void Start () {
		// The name popup shows until a first name has been saved.
		if (!PlayerPrefs.HasKey("IsFirst"))
		{
			popupSetName.SetActive(true);
		}
		else
		{
			popupSetName.SetActive(false);
		}

		// The matching unsubscribe in OnDestroy stops the event calling into a destroyed object.
		GameData.Instate.NameChangedEvent += GetName;

		getName.text = GameData.Instate.NamePlayer;
	}
	public void SetName()
	{
		GameData.Instate.NamePlayer = name.text;
	}
	public void SetNameFirst ()
	{
		GameData.Instate.NamePlayer = fisrtName.text;
	}

	/// <summary>
	/// Handler for NameChangedEvent; writes the new name to both labels.
	/// </summary>
	public void GetName(string name)
	{
		getName.text = name;
		namePlayer1.text = name;
	}
	public void ClickOk (){
		// An empty first name keeps the popup open and leaves IsFirst unset.
		if (fisrtName.text != string.Empty)
		{
			PlayerPrefs.SetInt("IsFirst",1);
			popupSetName.SetActive(false);
		}
	}

	void OnDestroy()
	{
		GameData.Instate.NameChangedEvent -= GetName;
	}
}
