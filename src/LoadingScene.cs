/*
 * Animates a two-part loading cover: a top and a bottom panel that slide together to close and
 * apart to ±1200 to open. A static instance set in Awake gives other scripts access. The gear
 * animation is enabled while the cover closes and is disabled once it has opened.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class LoadingScene : MonoBehaviour {
	[SerializeField]private RotateGear rotation;
	[SerializeField]
	private Transform  loadingTop;
	[SerializeField]
	private Transform loadingBot;
	float y1;
	float y2;
	private static LoadingScene _instance;
	/// <summary>
	/// One-shot hook run when an opening finishes, then cleared.
	/// </summary>
	public System.Action callBackOpenLoading;
	#region  singleton
	private LoadingScene(){}
	
	public static LoadingScene instance
	{
		get 
		{ 
			return _instance;
		}
		
	}
	#endregion
	
	void Awake(){
		// Only the first instance is kept; later ones leave _instance unchanged.
		if(_instance == null)
		{
			_instance = this;
		}
	}
	
	void Start () {
		// The positions the panels start at are taken as their closed positions for ClosePopUp.
		y1 = loadingTop.transform.localPosition.y;
		y2 = loadingBot.transform.localPosition.y;
		// isOpenLoadingPopup animates the opening, while isOpenLoadingDefaul puts both panels at
		// ±1200 at once with no animation.
		if(Infor.isOpenLoadingPopup){

			StartCoroutine(OpenPopUp());
		}else if(Infor.isOpenLoadingDefaul)
		{
			loadingTop.transform.localPosition = new Vector3(loadingTop.transform.localPosition
			                                                 .x,1200,loadingTop.transform.localPosition
			                                                 .z);
			loadingBot.transform.localPosition = new Vector3(loadingTop.transform.localPosition
			                                                 .x,-1200,loadingTop.transform.localPosition
			                                                 .z);
		}


	}
	
	/// <summary>
	/// Moves both panels back to their recorded positions over 1 s; the callback is attached only
	/// to the top panel's tween. SetUpdate(true) lets the tweens run when Time.timeScale is 0.
	/// </summary>
	public void ClosePopUp(DG.Tweening.TweenCallback callBack = null ){
		rotation.enabled = true ;
		loadingTop.DOLocalMoveY(y1,1).OnComplete(callBack).SetUpdate(true);
		loadingBot.DOLocalMoveY(y2,1).SetUpdate(true);
		
	}
	
	/// <summary>
	/// Waits for two frames to finish rendering, then slides the panels out over 3 s. When the top
	/// panel arrives it runs callBackOpenLoading and clears it, stops the gear, then runs the
	/// callback.
	/// </summary>
	public IEnumerator OpenPopUp(DG.Tweening.TweenCallback callback = null){
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		loadingTop.DOLocalMoveY(1200,3 ).SetEase(Ease.InOutQuart).OnComplete(delegate{
			if(callBackOpenLoading != null){
				callBackOpenLoading(); 
				callBackOpenLoading = null;
			}
			rotation.enabled = false;
			if(callback != null) {
				callback();
			}
		} ).SetUpdate(true);
		loadingBot.DOLocalMoveY(-1200	,3).SetEase(Ease.InOutQuart).SetUpdate(true);
	}
	
	
}
