/*
 * Picks the movement control at start from the saved Joystick setting: 0 shows the keypad and
 * hides the joystick and its camera, 1 does the reverse, and any other value leaves all three as
 * they are.
 */
using UnityEngine;
using UnityEngine.UI;

public class UsedJoystick : MonoBehaviour
{

    [SerializeField] private GameObject JoyStick;
    [SerializeField] private GameObject KeyPad;
    [SerializeField] private GameObject cameraJoystick;
   

     void Start () {
			RpcChoseJoystick();
	}

    void RpcChoseJoystick()
    {
        if (GameData.Instate.Joystick == 0)
        {
            JoyStick.SetActive(false);
			cameraJoystick.SetActive(false);
			KeyPad.SetActive(true);
        }
        else if (GameData.Instate.Joystick == 1)
        {
            JoyStick.SetActive(true);
			cameraJoystick.SetActive(true);
			KeyPad.SetActive(false);
        }
    }
}
