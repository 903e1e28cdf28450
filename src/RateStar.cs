/*
 * Counts app launches in PlayerPrefs and opens the rating popup on every fifth launch until the
 * user rates. The popup's later and rate buttons close it through MenuManagerFooter.
 */
using UnityEngine;

public class RateStar : MonoBehaviour
{
	/// <summary>
	/// Static, so the check runs once per app process even if the scene loads again.
	/// </summary>
	private static bool firstRunGame = true;

	[SerializeField] private MenuManagerFooter manageAnim;
	private int countTimesRunGame = 1;

	void Start()
	{
		// Gives OnClickRate a RateButton to find.
		gameObject.AddComponent<RateButton>();
		
		if(firstRunGame && !PlayerPrefs.HasKey("IsRated"))
		{
			if(PlayerPrefs.HasKey("RateStar"))
			{
				countTimesRunGame =  PlayerPrefs.GetInt("RateStar");
			}
			
			// The stored count starts at 2 after the first launch, so the popup shows on launches
			// 5, 10, 15 and so on.
			if(countTimesRunGame % 5 == 0)
			{
				manageAnim.OnClickButton(transform.GetComponent<Animator>());
			}
			
			firstRunGame = false;
			
			// Stores the incremented count; at 5 it shows the popup and saves 6.
			PlayerPrefs.SetInt("RateStar",countTimesRunGame += 1);
		}
	}
	 
	public void OnClickLater ()
	{
		manageAnim.OnClickButton(transform.GetComponent<Animator>());
	}
	
	public void OnClickRate ()
	{
		// Setting IsRated stops all later prompts.
		PlayerPrefs.SetInt("IsRated",1);
		RateButton rateBtn = FindObjectOfType<RateButton>();
		rateBtn.OnClicked();
		manageAnim.OnClickButton(transform.GetComponent<Animator>());
	}
}
