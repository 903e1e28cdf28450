/*
 * Drives one level button on a page. The page gives the button its level number. The button then
 * shows either a lock image, or an unlocked icon with a level label and up to three stars. Lock
 * state and star count are read from PlayerPrefs keys built from the level number every time they
 * are needed, so nothing is cached between refreshes. Setting LevelOfButton hides the button when
 * the level falls outside the current category and raises ChangeButton, which re-runs the refresh
 * once Start has subscribed to it.
 */
using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Mổi button sẽ được gắn vào Object là một nút 
/// Script này sẽ hiển thị lock hay unlock 
/// theo dõi xem người chơi đã hoàn hành được bao nhiêu sao trên map đó. 
/// </summary>


public class ButtonsLevelManager : MonoBehaviour {

	[SerializeField] private GameObject itemLock;
	[SerializeField] private GameObject [] star;
  [SerializeField] private GameObject imageUnlock;
  [SerializeField] private GameObject textLevel;

  [SerializeField] private int _levelOfButton ;

  private bool  _isLock ;
  private int _numberStar ;
  private string _txtShowLevel = string.Empty;
  private string TxtShowLevel
  {
    get
    {
      // Shows the level relative to its category: with category Id 100 and level 105, the label
      // reads 5.
      _txtShowLevel = (_levelOfButton - CategoryMangerment.CurrentCategory.Id).ToString();
      return _txtShowLevel;
    }
  }

  public event UpdateChanged ChangeButton;

  public int LevelOfButton
  {

    get { return _levelOfButton; }

    set
    {

      // Hides the button when the level is zero or below, or past the category's last level,
      // NumberLevel + Id. For Id 100 with 30 levels, 131 and above are hidden.
      if (value > CategoryMangerment.CurrentCategory.NumberLevel + CategoryMangerment.CurrentCategory.Id || value <= 0)
      {
        this.gameObject.SetActive(false);
      }
      else
      {
        this.gameObject.SetActive(true);
      }

      // Stored before ChangeButton fires, so the refresh reads the new level.
      _levelOfButton = value;
      if (ChangeButton != null)
      {
        ChangeButton();
      }

    }

  }
	
  private bool IsLock
	{
		get
		{
			// IsLock is true when the level's unlock key holds 1, and in that case the refresh
			// below shows the button as playable.
			if(PlayerPrefs.GetInt("LevelUnlock" + _levelOfButton) == 1)
				_isLock = true;
			else	
				_isLock = false;

			return _isLock;
		}
	} 


  private int NumberStar
	{
		get
		{
			// Stars are read only for levels whose unlock key is 1; any other level shows none.
			if (IsLock == true)			
				_numberStar = PlayerPrefs.GetInt ("NumberStar" + _levelOfButton);					
			else
				_numberStar = 0 ;
			
			return _numberStar;
		}
	}

  private void Start()
    {

      // Refreshes once right away, then subscribes so that later LevelOfButton changes refresh the
      // button again.
      UpdateWhenChangePageOfButtonList();
      ChangeButton += UpdateWhenChangePageOfButtonList;
    }
	
	void UpdateWhenChangePageOfButtonList()
	{
		if(IsLock == true)
		{
      this.transform.GetComponent<Button>().enabled = true;
			this.itemLock.GetComponent<Image>().enabled = false;
      this.textLevel.GetComponent<Text>().enabled = true ;
      this.textLevel.GetComponent<Text>().text = TxtShowLevel ; 
      this.imageUnlock.GetComponent<Image>().enabled = true;
      this.imageUnlock.GetComponent<Image>().sprite = CategoryMangerment.CurrentCategory.Icon;
		}
		else
		{
      this.transform.GetComponent<Button>().enabled = false;
			this.itemLock.GetComponent<Image>().enabled = true;
      this.imageUnlock.GetComponent<Image>().enabled = false;
      this.textLevel.GetComponent<Text>().enabled = false;
		}

	  UpdateStar();
	}
	

	/// <summary>
	/// Shows the first NumberStar stars, so the star array needs at least three entries. Any count
	/// other than 1 to 3 hides all three. Each NumberStar read queries PlayerPrefs again.
	/// </summary>
	void UpdateStar()
	{
		if(NumberStar == 1)
		{
			star[0].SetActive(true);
			star[1].SetActive(false);
			star[2].SetActive(false);
		}
		else if(NumberStar == 2)
		{
			star[0].SetActive(true);
			star[1].SetActive(true);
			star[2].SetActive(false);
		}
		else if(NumberStar == 3)
		{
			star[0].SetActive(true);
			star[1].SetActive(true);
			star[2].SetActive(true);
		}
		else
		{
			star[0].SetActive(false);
			star[1].SetActive(false);
			star[2].SetActive(false);
		}
	}

  private void OnDestroy()
    {
      // Unsubscribes so the event no longer calls into a destroyed button.
      ChangeButton -= UpdateWhenChangePageOfButtonList;
    }


}
