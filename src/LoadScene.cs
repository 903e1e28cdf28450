/*
 * Starts a built-in level from its button by recording the zero-based level, setting the loading
 * flags and calling MultiplayerCanvasUI.OnClickStart.
 */
using UnityEngine;
public class LoadScene : MonoBehaviour {

	public static int nameLevel ;

	public void ClickLoadGame(){
		
		MultiplayerCanvasUI multi = FindObjectOfType(typeof(MultiplayerCanvasUI)) as MultiplayerCanvasUI;
		
		//Set state to load scene play;
		Infor.stateCreateBoard = CreateBoardStates.HomeScreenPlay;
		
		// LevelOfButton counts from 1, so button level 1 stores 0; the field is static, so the
		// value outlasts a scene load.
		nameLevel = transform.GetComponent<ButtonsLevelManager>().LevelOfButton - 1;
		
		Infor.isOpenLoadingPopup = true ;

		Infor.currentScene = CurrentScene.Level;

		multi.OnClickStart();
	}

}
