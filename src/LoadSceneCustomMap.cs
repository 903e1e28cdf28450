/*
 * Leaves the current menu for the "CustomMap" scene after sending BackToMenu.
 */
using UnityEngine;

public class LoadSceneCustomMap : MonoBehaviour {
	
	[SerializeField]private Transform eventSystem ; 
	
	public void OnClickLoadCustomMap(){
		
		EventHandler.Instance.BackToMenu.Send();
		
		Infor.currentScene = CurrentScene.CustomMap;
		// Turning the event system off stops further UI input while the scene loads.
		eventSystem.gameObject.SetActive(false);
		// These flags make the loading panels in the next scene snap open without animating.
		Infor.isOpenLoadingPopup = false;
		Infor.isOpenLoadingDefaul = true;
		
		UnityEngine.SceneManagement.SceneManager.LoadScene("CustomMap");
	}
}
