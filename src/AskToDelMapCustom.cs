/*
 * Shows a confirmation popup with a given message and runs the stored callback when the user
 * confirms. Both confirm and cancel hide the popup and clear the callback, so each opening answers
 * one request.
 */
using UnityEngine;

public class AskToDelMapCustom : MonoBehaviour {
	//Script to if map custom will be deleted
	
	[SerializeField]private GameObject popup;
	[SerializeField]private DrawMap drawMap;
	
	private OnClickDeleteMap CallBack;
	
	public void CallPopup(OnClickDeleteMap myCallback,string content)
	{
		popup.SetActive(true);
		
		popup.transform.FindChild("Popup").FindChild("Content").GetComponent<UnityEngine.UI.Text>().text = content;
		// Adds to the delegate rather than replacing it; the callback only goes back to null in
		// OnClickCancel.
		this.CallBack += myCallback;
		
	}
	
	public void OnClickOkDel () {
		
		CallBack();
		OnClickCancel();
	}
	
	public void OnClickCancel(){
		popup.SetActive(false);
		CallBack  = null;
	} 
	
	/// <summary>
	/// Rebuilds the board in edit mode, then uses StateClickOpenList on the same object to leave
	/// the list view.
	/// </summary>
	public void DrawMaptoEdit(){
		drawMap.CreateBoardToEdit();		
		drawMap.transform.GetComponent<StateClickOpenList>().ClickBack();
	}
}
