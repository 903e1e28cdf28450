/*
 * Extends MultiplayerUI with the home-menu buttons for single and multiplayer play. It forwards
 * network messages to the base class and updates the player names, the status text and the screens
 * managed by BtnFooterHomeScreen. Most overrides only call the base implementation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class MultiplayerCanvasUI : MultiplayerUI {

	[SerializeField]private BtnFooterHomeScreen managerBtn;
	[SerializeField]private GameObject nameP1;
	[SerializeField]private GameObject nameP2;
	[SerializeField]private Text namePlayer2;
	[SerializeField]private Text namePlayer1;
	[SerializeField]private GameObject objDisconnect;
	[SerializeField]private Text textMessage;
	/// <summary>
	/// Shows the status string from the base message on screen.
	/// </summary>
	protected override void OnMessage_ClientConnectedServer(string value)
	{
		base.OnMessage_ClientConnectedServer(value);
		textMessage.text = value;
		
	}

	protected override void OnMessage_StartHost ()
	{
		base.OnMessage_StartHost();
		
	}

	protected override void BackToMenu ()
	{
		base.BackToMenu();
		
	}
	
	/// <summary>
	/// value is shown as player 2's name and the locally stored name as player 1; the UI moves from
	/// the multiplayer screen to mission select.
	/// </summary>
	protected override void OnMessage_ConnectedToHost (string value)
	{
		base.OnMessage_ConnectedToHost (value);
		managerBtn.ConnectToHostInMision();
		namePlayer2.text = value;
		namePlayer1.text = GameData.Instate.NamePlayer;
	}


	
		protected override void StartSinglePlayerMode ()
	{
		base.StartSinglePlayerMode ();
		
	}
		protected override void StartMultiPlayerMode ()
	{
		base.StartMultiPlayerMode ();
		
	}

	protected override void StartGame ()
	{
		base.StartGame ();
	}

	/// <summary>
	/// Campaign mode hides both name labels because there is no second player.
	/// </summary>
	public void OnClickPlayCampaign(){
		Infor.isPlayedSingle = true;
		managerBtn.OnClickCampain();
		StartSinglePlayerMode();
		nameP1.SetActive(false);
		nameP2.SetActive(false);
	}
	


	/// <summary>
	/// Home is hidden before the network check. If the check fails, the disconnect popup shows and
	/// quit-on-back stays off until OnClickOkDisconnect brings home back.
	/// </summary>
	public void OnClickPlayMulti(){
		Infor.isPlayedSingle = false;
		managerBtn.OnClickMultiHideHome();
		
		PressBackToQuit.Intitial.SetActiveGameobjectQuitApp(false);
		
		// if not connected through the local network
		if(Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
		{
	 
			objDisconnect.SetActive(true);
			return;
		}
		
		managerBtn.OnClickMultiShowMulti();
		StartMultiPlayerMode();
		nameP1.SetActive(true);
		nameP2.SetActive(true);
	}
	
	public void OnClickStart(){
		StartGame();
	}
	
	/// <summary>
	/// Sets the loading flags so the menu scene opens with its loading panels already open.
	/// </summary>
	public void OnClickBackToMenu(){
		Infor.isOpenLoadingPopup = false;
		Infor.isOpenLoadingDefaul = true;
		StartCoroutine(WaitToBackMenu());
	}
	

	public void OnClickOkDisconnect (){
		managerBtn.OnClickDisconnect();
		objDisconnect.SetActive(false);
	}
	IEnumerator WaitToBackMenu(){
		// Waits 0.4 s before leaving for the menu.
		yield return new WaitForSeconds(.4f);
		BackToMenu();
		
	}
	
}
