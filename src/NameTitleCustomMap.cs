/*
 * Runs one entry in the custom map list. It shows the item's name as its title, deletes the map
 * after confirmation and opens the map either to play or to edit, depending on the active scene.
 * The static index is shared by every item and is set by KeyMap before each use.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class NameTitleCustomMap : MonoBehaviour {

	/// <summary>
	/// The static index holds the position found by the last KeyMap call of any item.
	/// </summary>
	private static int numberMapDelete = 1;

	// Use this for initialization
	void Start () {
		transform.FindChild("Title").GetComponent<Text>().text = transform.name;
	}

	public static int index;

	public void OnClickDelete(){
		
		string content = "DO YOU WANT TO DELETE THIS MAP?";
		AskToDelMapCustom popup = GameObject.Find("CustomSelect").GetComponent<AskToDelMapCustom>();
		// The callback runs only if the user confirms in the AskToDelMapCustom popup.
		popup.CallPopup(
			delegate {
				string path = string.Empty;
				string pathFile = string.Empty;

				InstantiateListCustomMap instanMap = transform.parent.GetComponent<InstantiateListCustomMap>();

				// Paths are built before RemoveItemsList, because GetItems on the same index
				// afterwards would read another entry. Each KeyMap call sets index, which the
				// removal then uses.
				if(Application.platform == RuntimePlatform.Android) {
					path = Application.persistentDataPath + ListCusomMap.GetItems(KeyMap(instanMap)) + ".png";
					pathFile = Application.persistentDataPath + ListCusomMap.GetItems(KeyMap(instanMap)) + ".txt";
				}
				else if(Application.platform == RuntimePlatform.IPhonePlayer) {
					path = Application.persistentDataPath + "/" + ListCusomMap.GetItems(KeyMap(instanMap)) + ".png";
					pathFile = Application.persistentDataPath + "/"+ListCusomMap.GetItems(KeyMap(instanMap)) + ".txt";
				} else
				{
					path = Application.persistentDataPath + ListCusomMap.GetItems(KeyMap(instanMap)) + ".png";
					pathFile = Application.persistentDataPath + ListCusomMap.GetItems(KeyMap(instanMap)) + ".txt";
				}

				ListCusomMap.RemoveItemsList(index);

				// The item leaves listMap before UpdateName so the remaining items renumber
				// without it.
				instanMap.listMap.Remove(this.gameObject);

				instanMap.UpdateName();

				SaveReadPicture.DeleteFile(path);
				SaveReadPicture.DeleteFile(pathFile);				

				Destroy(this.gameObject);

				// Resets NumberKey once the last map is removed.
				if(ListCusomMap.GetCount == 0){
					ListCusomMap.NumberKey = 0;
				}

			}
			,content);
	}
	
	public void OnClickPlayCustomMap(){
		//Open map play
		MultiplayerCanvasUI multi = FindObjectOfType(typeof(MultiplayerCanvasUI)) as MultiplayerCanvasUI;

		InstantiateListCustomMap listInstan = transform.parent.GetComponent<InstantiateListCustomMap>();

		index = KeyMap(listInstan);

		UnityEngine.SceneManagement.Scene currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();

		// On the home screen the loading cover closes first. Its callback starts the game directly
		// when MapPlayer state is already set; otherwise it sets that state and sends the
		// single-player and start-game events.
		if(currentScene.name == "HomeScreen") {
			Infor.currentScene = CurrentScene.Level;
			Infor.isOpenLoadingPopup = true ;
			LoadingScene.instance.ClosePopUp(delegate {
				if(Infor.stateCreateBoard==CreateBoardStates.MapPlayer){
					multi.OnClickStart();
				}else{
					Infor.stateCreateBoard = CreateBoardStates.MapPlayer;
					EventHandler.Instance.StartSinglePlayerMode.Send();
					EventHandler.Instance.StartGame.Send();
				}
			});
		}
		else if(currentScene.name == "CustomMap") {
			ListCusomMap.KeyMap = transform.GetComponent<IdSelectMap>().IdPopup;
			Animator footer = GameObject.Find("FooterCustomSelect").GetComponent<Animator>();
			GameObject.Find("Canvas").GetComponent<MenuManagerFooter>().OnClickButton(footer);
			GameObject.Find("CustomSelect").GetComponent<AskToDelMapCustom>().DrawMaptoEdit();
		}
	}

	/// <summary>
	/// Scans listMap for an item whose name equals this object's name, e.g. "Map 2" in [Map 1, Map
	/// 2, Map 3] gives 1. With no match it returns the previous index unchanged.
	/// </summary>
	private int KeyMap(InstantiateListCustomMap listcustom) {
		for(int i = 0 ; i < listcustom.listMap.Count ; i ++) {
			if(listcustom.listMap[i].transform.name == transform.name) {
				index = i;
			}
		}

		return index;
	}


	/// <summary>
	/// True when index equals the current map count.
	/// </summary>
	private bool RemoveLastItemOfListCustommap(){
		if (index == ListCusomMap.GetCount) {
			return true;
		} else {
			return false;
		}
	}


}
