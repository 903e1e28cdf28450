/*
 * Moves a container with the dpad registered as "dpad", at moveSpeed units per second. Only one
 * direction applies per frame, checked in the order left, right, up, down.
 */
using UnityEngine;

public class VCSuiteTest : MonoBehaviour {
	public GameObject cubeContainer;
	public float moveSpeed=5;
	
	void Start () {
		
	}
	
	void Update () {
		
		if(cubeContainer!=null)
		{
			VCDPadBase dpad = VCDPadBase.GetInstance("dpad");
			if(dpad!=null)
			{
				if(dpad.Left)
				{
					cubeContainer.transform.Translate(-moveSpeed * Time.deltaTime,0,0);
				}
				else if(dpad.Right)
				{
					cubeContainer.transform.Translate(moveSpeed * Time.deltaTime,0,0);
				}
				else if(dpad.Up)
				{
					cubeContainer.transform.Translate(0,moveSpeed * Time.deltaTime,0);
				}
				else if(dpad.Down)
				{
					cubeContainer.transform.Translate(0,-moveSpeed * Time.deltaTime,0);
				}
			}
		}
	}
	
}
