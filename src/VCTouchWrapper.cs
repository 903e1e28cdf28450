/*
 * Mutable holder for one touch's id, phase and positions. It is filled from a Unity Touch, or from
 * a bare position as a new touch with id 0, or left empty with id -1.
 */
using UnityEngine;

/// <summary>
/// See: http://answers.unity3d.com/questions/50918/iphone-ipad-multi-touch-tutorial.html
/// </summary>
public class VCTouchWrapper {

	public int fingerId;
	public TouchPhase phase;
	public Vector2 position;
	public Vector2 deltaPosition;
  public bool visited;
	public bool debugTouch;

	public VCTouchWrapper( ){
    visited = false;
		position = new Vector2 ();
		deltaPosition = new Vector2 ();
		phase = TouchPhase.Canceled;
		fingerId = -1;
	}
	public VCTouchWrapper( Vector2 position ){
		visited = true;
		this.position = position;
		deltaPosition = new Vector2 ();
		fingerId = 0;
		phase = TouchPhase.Began;
	}
	public VCTouchWrapper(Touch touch){
		Set (touch);
	}
	/// <summary>
	/// Reset uses phase Ended while the empty constructor uses Canceled; both read as not Active.
	/// </summary>
	public void Reset(){
		visited = false;
		position = Vector2.zero;
		deltaPosition = Vector2.zero;
		phase = TouchPhase.Ended;
		fingerId = -1;
		debugTouch = false;
	}
	public bool Active{
		get{
			return phase == TouchPhase.Began || phase == TouchPhase.Moved || phase == TouchPhase.Stationary;
		}
	}

	public void Set(Touch touch){
		visited = true;
		position = touch.position;
		deltaPosition = touch.deltaPosition;
		phase = touch.phase;
		fingerId = touch.fingerId;
	}
}
