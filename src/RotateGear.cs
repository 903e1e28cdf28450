/*
 * Spins its object about the Z axis by Speed degrees per frame.
 */
using UnityEngine;

public class RotateGear : MonoBehaviour {
	[SerializeField]private float Speed=1;
	
	
	void Awake(){
		
		// Resets the time scale to normal play whenever a gear wakes.
		Time.timeScale = 1;
		
	}
	
		void Update () {

		transform.Rotate(Vector3.back * Speed);
		
		}


}
