/*
 * Binds a virtual button to 2D Toolkit sprites: the up and pressed state objects each supply a
 * tk2dSprite, and pressing switches which one is active. Touches are tested against the button's
 * bounds.
 */
using UnityEngine;


public class VCButton2dToolKit : VCButtonWithBehaviours
{

	public VCButton2dToolKit() : base()
	{

	}


	protected override bool Init()
	{
		return base.Init();
	}
	
	protected override void InitBehaviours()
	{
		if(upStateObject!=null)
			_upBehaviour=upStateObject.GetComponent<tk2dSprite>();
		
		if(pressedStateObject!=null)
			_pressedBehavior=pressedStateObject.GetComponent<tk2dSprite>();
	}
	
	
	/// <summary>
	/// Either state object may be missing; only the ones found are switched.
	/// </summary>
	protected override void ShowPressedState(bool pressed)
	{
		if(pressed)
		{
			if(_upBehaviour!=null)		_upBehaviour.gameObject.SetActive(false);
			if(_pressedBehavior!=null)	_pressedBehavior.gameObject.SetActive(true);

		}
		else
		{
			if(_upBehaviour!=null)		_upBehaviour.gameObject.SetActive(true);
			if(_pressedBehavior!=null)	_pressedBehavior.gameObject.SetActive(false);
		}
		
	}


	protected override bool Colliding(VCTouchWrapper tw)
	{
		return AABBContains(tw.position);
	}

}
