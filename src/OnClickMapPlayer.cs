/*
 * Marks the board state as MapPlayer before a map is started.
 */
using UnityEngine;

public class OnClickMapPlayer : MonoBehaviour {


	public void ClickMapPlayer(){
		Infor.stateCreateBoard = CreateBoardStates.MapPlayer;
	}
}
