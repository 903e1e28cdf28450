/*
 * Opens this app's store page on Android or iPhone; other platforms do nothing.
 */
using UnityEngine;

public class RateButton : MonoBehaviour
{
	/// <summary>
	/// Must be set to the real App Store id for the iPhone link to work.
	/// </summary>
	public string AppleId = "YOUR_APPLE_APP_ID";

	public void OnClicked ()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL("https://itunes.apple.com/us/app/id" + AppleId);
		}
	}
}
