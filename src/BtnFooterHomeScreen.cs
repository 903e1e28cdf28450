/*
 * Drives the home-screen menu by playing show and hide animations on paired Animators found by
 * object name at Start. Every transition shows the target pair and hides the current pair. Its
 * hide callback starts DeactiveObj as a coroutine on this component. Transitions that leave or
 * return to the home screen also turn PressBackToQuit off or on, so Escape quits the app only
 * while the home screen is showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnFooterHomeScreen : MonoBehaviour {

	private Animator setting;
	private Animator footerSetting;
	private Animator footerHome;

	private Animator helpPop;
	private Animator home;
	
	private Animator mission;
	private Animator footerMissionSelect;
	
	private Animator multiState;
	private Animator footerMultiplay;
	
	private Animator customMap;
	private Animator footerCustomMap;

	private Animator shop;
	
	
	/// <summary>
	/// GameObject.Find only returns active objects, so every named screen must be active when Start
	/// runs.
	/// </summary>
	void Start () {
		setting   = GameObject.Find("SettingPop").GetComponent<Animator>();
		footerSetting 	  = GameObject.Find("FooterSetting").GetComponent<Animator>();
		footerHome 		  = GameObject.Find("FooterHomeScreen").GetComponent<Animator>();
		home 	  		  = GameObject.Find("TitleHomeScreen").GetComponent<Animator>();
		
		helpPop 		  = GameObject.Find("HelpPop").GetComponent<Animator>();
		
		mission 	          = GameObject.Find("Mission").GetComponent<Animator>();
		footerMissionSelect   = GameObject.Find("FooterMissionSelect").GetComponent<Animator>();
		
		multiState 	          = GameObject.Find("MultiState").GetComponent<Animator>();
		footerMultiplay 	  = GameObject.Find("FooterMultiplay").GetComponent<Animator>();
		
		customMap    = GameObject.Find("MissionCustom").GetComponent<Animator>();
		footerCustomMap 	  = GameObject.Find("FooterCustomSelect").GetComponent<Animator>();
		
		shop 	  = GameObject.Find("ShopBG").GetComponent<Animator>();

		 

		// Infor.isMission picks the opening screen: mission select when set, otherwise the home
		// title and footer.
		if(Infor.isMission){
			ManagerAnimation.ShowPopup(footerMissionSelect,mission);
		}else{
			ManagerAnimation.ShowPopup(home,footerHome);
		}
		
	}
	
	public void OnClickHelp(){
		PressBackToQuit.Intitial.SetActiveGameobjectQuitApp(false);
		ManagerAnimation.ShowPopup(helpPop,null);
		ManagerAnimation.HidePopup(footerHome,home,delegate {
			StartCoroutine( ManagerAnimation.DeactiveObj(footerHome,home));
		});
	}

	public void OnClickSetting(){
		PressBackToQuit.Intitial.SetActiveGameobjectQuitApp(false);
		ManagerAnimation.ShowPopup(setting,footerSetting);
		ManagerAnimation.HidePopup(footerHome,null,delegate {
			StartCoroutine( ManagerAnimation.DeactiveObj(footerHome,null));
		});
	}
	
	public void OnClickBackOfHelp(){
		PressBackToQuit.Intitial.SetActiveGameobjectQuitApp(true);
		ManagerAnimation.ShowPopup(footerHome,home);
		ManagerAnimation.HidePopup(helpPop,null,delegate {
			StartCoroutine( ManagerAnimation.DeactiveObj(helpPop,null));
		});
	}
	
	public void OnClickBackOfSetting(){
		PressBackToQuit.Intitial.SetActiveGameobjectQuitApp(true);
		// Only the footer comes back here; the home title is not hidden when settings open.
		ManagerAnimation.ShowPopup(footerHome,null);
		ManagerAnimation.HidePopup(setting,footerSetting,delegate {
			StartCoroutine(ManagerAnimation.DeactiveObj(setting,footerSetting));
		});
	}
	
	public void OnCliCkListCustomMap(){
		ManagerAnimation.ShowPopup(customMap,footerCustomMap);
		ManagerAnimation.HidePopup(mission,footerMissionSelect,delegate {
			StartCoroutine(ManagerAnimation.DeactiveObj(mission,footerMissionSelect));
		});
	}
	
	/// <summary>
	/// These flags make LoadingScene.Start snap the loading panels open instead of animating them
	/// on the next scene load.
	/// </summary>
	public void OnClickBackOfMission(){
		Infor.isOpenLoadingPopup = false;
		Infor.isOpenLoadingDefaul = true;
		ManagerAnimation.HidePopup(mission,footerMissionSelect,delegate {
			StartCoroutine(ManagerAnimation.DeactiveObj(mission,footerMissionSelect));
		});
	}
	
	public void OnClickBackOfListCustom(){
		ManagerAnimation.HidePopup(customMap,footerCustomMap,delegate {
			StartCoroutine(ManagerAnimation.DeactiveObj(customMap,footerCustomMap));
		});
		
		ManagerAnimation.ShowPopup(mission,footerMissionSelect);	
	}
	
	public void OnClickShop(){
		ManagerAnimation.ShowPopup(shop,null);		
	}

	public void OnClickBackOfShop(){
		ManagerAnimation.HidePopup(shop,null,delegate{
			StartCoroutine(ManagerAnimation.DeactiveObj(shop,null));	
		});	
	}
	
	public void OnClickBackOfMulti(){
		Infor.isOpenLoadingPopup = false;
		Infor.isOpenLoadingDefaul = true;
		ManagerAnimation.HidePopup(multiState,footerMultiplay,delegate {
			StartCoroutine(ManagerAnimation.DeactiveObj(multiState,footerMultiplay));	
		});
	}
	
	/// <summary>
	/// Paired with MultiplayerCanvasUI.OnClickPlayMulti, which hides home and turns off
	/// quit-on-back before finding no local network.
	/// </summary>
	public void OnClickDisconnect(){
		PressBackToQuit.Intitial.SetActiveGameobjectQuitApp(true);
		ManagerAnimation.ShowPopup(home,footerHome);
	}
	
	public void ConnectToHostInMision(){
		ManagerAnimation.ShowPopup(mission,footerMissionSelect);
		ManagerAnimation.HidePopup(multiState,footerMultiplay,delegate {
			StartCoroutine(ManagerAnimation.DeactiveObj(multiState,footerMultiplay));	
		});
	}
	

	public void OnClickCampain(){
		PressBackToQuit.Intitial.SetActiveGameobjectQuitApp(false);
		ManagerAnimation.ShowPopup(footerMissionSelect,mission);
		ManagerAnimation.HidePopup(home,footerHome,delegate {
			StartCoroutine(ManagerAnimation.DeactiveObj(home,footerHome));	
		});
	}
	
	/// <summary>
	/// Hiding home and showing the multiplayer screen are separate calls so the caller can stop
	/// between them when the network check fails.
	/// </summary>
	public void OnClickMultiHideHome(){
		ManagerAnimation.HidePopup(home,footerHome,delegate {
			StartCoroutine(ManagerAnimation.DeactiveObj(home,footerHome));	
		});
	}
	
	public void OnClickMultiShowMulti(){
		ManagerAnimation.ShowPopup(multiState,footerMultiplay);
	}
}
