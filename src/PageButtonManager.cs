/*
 * Numbers the level buttons of one page. Button i, counted from 1, gets level page times 12 plus i
 * plus the category Id, so page 1 of category Id 100 starts at 113. Setting NumberPage renumbers
 * the buttons once Start has subscribed.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageButtonManager : MonoBehaviour {
	
  [SerializeField] private List<ButtonsLevelManager> buttonsList = new List<ButtonsLevelManager>();

  private event UpdateChanged ChangedPageButton;
  public event UpdateChanged ChangedCategory;

  private int numberPage;

  public int NumberPage
  {
    get
    {
      return numberPage;
    }
    set
    {
      numberPage = value ;
      if (ChangedPageButton != null)
      {
        ChangedPageButton();
      }
    }
  }

  void Start () {
    ChangedPageButton += UpdateLevelButton;
    UpdateLevelButton();

  }

  void LevelButtonFirstTime() {
  }
  
  void UpdateLevelButton()
  {
    int i = 1 ;

    foreach (var button in buttonsList)
    {
      button.LevelOfButton = NumberPage * 12 + i + CategoryMangerment.CurrentCategory.Id;
      i++;
    }
  }

  void OnDestroy()
  {
    ChangedPageButton -= UpdateLevelButton;
  }
}
