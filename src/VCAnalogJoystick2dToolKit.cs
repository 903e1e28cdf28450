/*
 * Adapts the analog joystick base to 2D Toolkit sprites. It finds the moving part's tk2dSprite,
 * tests touches against the collider's bounds, and shows or hides the base part's sprites. On each
 * touch it resets the delta origin either to the knob's center or to the touch point, and it can
 * move the whole stick to where the finger landed.
 */
using System.Collections.Generic;
using UnityEngine;

public class VCAnalogJoystick2dToolKit : VCAnalogJoystickBase
{
	
	protected tk2dSprite _movingPartSprite;


	public VCAnalogJoystick2dToolKit() : base()
	{
	}


	protected override bool Init()
	{
		// Fails and destroys the object when no collider is attached.
		if(!base.Init())	return false;
		
		if(_collider == null)
		{
			VCUtils.DestroyWithError(gameObject,"No collider attached to colliderGameObject!  Destroying this gameObject.");
			return false;
		}

		_movingPartSprite = movingPart.GetComponent<tk2dSprite>();
		// Falls back to a child sprite when the moving part has none itself; the result may still
		// be null.
		if (_movingPartSprite==null) _movingPartSprite = movingPart.GetComponentInChildren<tk2dSprite>();
		
		return true;
	}



	//init origins.
	
	//set all origins. should only need to happen on creation.
	protected override void InitOriginValues()
	{
		// Records the knob's starting position in viewport, screen and local coordinates.
		_touchOrigin = _colliderCamera.WorldToViewportPoint(movingPart.transform.position);
		_touchOriginScreen = _colliderCamera.WorldToScreenPoint(movingPart.transform.position);
		_movingPartOrigin = movingPart.transform.localPosition;
	}
	

	
	protected override bool Colliding(VCTouchWrapper tw)
	{
		if(!tw.Active) return false;
	
		return AABBContains(tw.position);
		
	}
	
	//sets ui adjustments during a touch.
	protected override void ProcessTouch(VCTouchWrapper tw)
	{

		// When measuring from the center, the knob's current world position becomes the origin;
		// otherwise the touch point, converted to world space, does.
		if(measureDeltaRelativeToCenter)
		{
			_touchOrigin = movingPart.transform.position;
			_touchOriginScreen = _colliderCamera.WorldToScreenPoint(movingPart.transform.position);
		}
		else
		{
			_touchOrigin = _colliderCamera.ScreenToWorldPoint(tw.position);
			_touchOriginScreen.x = tw.position.x;
			_touchOriginScreen.y = tw.position.y;
		}

		
		// Moves the base and the knob to the touch origin while keeping each one's own depth, then
		// stores the knob's new local position, with its old local z, as the rest point.
		if(positionAtTouchLocation)
		{
			float z = movingPart.transform.localPosition.z;
		
			Vector3 v3 = _touchOrigin;
			v3.z = basePart.transform.position.z;
			basePart.transform.position = v3;
			
			v3.z = movingPart.transform.position.z;
			movingPart.transform.position = v3;
			
			
			_movingPartOrigin.Set(movingPart.transform.localPosition.x,movingPart.transform.localPosition.y,z);

		}

		
		
	}
	
	protected override void SetVisible(bool visible,bool forceUpdate)
	{
		if(!forceUpdate)
			if(_visible == visible) return;
		

		// The sprite list under the base part is gathered once and reused.
		if(_visibleBehaviourComponents==null)
			_visibleBehaviourComponents = new List<Behaviour>(basePart.GetComponentsInChildren<tk2dSprite>());

		foreach(Behaviour b in _visibleBehaviourComponents)
			b.gameObject.SetActive(visible);

		// The knob counts as visible only when the stick is visible and hideMovingPart is off.
		_movingPartVisible = visible && !hideMovingPart;
		_visible = visible;
		
	}
	
	protected override void SetPosition(GameObject go,Vector3 vec)
	{
		// Only x and y change; the object's local z is kept.
		go.transform.localPosition = new Vector3(vec.x,vec.y,go.transform.localPosition.z);
	}	

	
	protected override void UpdateDelta()
	{
		base.UpdateDelta();
		
	}

	
}
