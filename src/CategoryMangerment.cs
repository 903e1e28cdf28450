/*
 * Holds the static list of categories shared by the level-select screens, tracks which one is
 * current, and handles switching between them. Awake fills the list once per app run from
 * GlobalConsts.NumberLevelOfCategorys. Each category gets an Id of its index times 100, and its
 * first level is marked unlocked. The next and previous handlers wrap the current index, then
 * refresh the title, renumber the page list and play a squash animation on it. Category stores
 * per-category data, and CaculatorPage turns a level count into a page count of twelve levels
 * each.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CategoryMangerment : MonoBehaviour {

  /// <summary>
  /// Static fields outlive scene loads, which is why Awake skips refilling when the list already
  /// has entries.
  /// </summary>
  private static List<Category> categoryList = new List<Category>();

  public static Category CurrentCategory
  {
    get { return categoryList[NumberCurrentCategory]; }
    set { categoryList[NumberCurrentCategory] = value; }
  }

  private static int _numberCurrentCategory = 0;
  private static int NumberCurrentCategory
  {

    get
    {
      return _numberCurrentCategory;
    }

    set
    {
      // Wraps around. Stepping past the last index goes to 0, and going below 0 goes to the last
      // index; with three entries, 3 becomes 0 and -1 becomes 2.
      if (value > GlobalConsts.NumberLevelOfCategorys.Length - 1)
      {
        _numberCurrentCategory = 0;
      }
      else if (value < 0)
      {
        _numberCurrentCategory = GlobalConsts.NumberLevelOfCategorys.Length - 1;
      }
      else
      {
        _numberCurrentCategory = value;
      }
    }

  }


  [SerializeField] private Sprite iconClassic ;
  [SerializeField] private Sprite iconTankField;
  [SerializeField] private Sprite iconTankWar;

  [SerializeField] private GameObject ListPage;

  [SerializeField] private Text[] titleCategory;

  private int currentCategory;


  [SerializeField] private MangermentPageList managermentPageList;
  [SerializeField] private MovementListPage movementListPage;

  private void Awake()
  {
    if (categoryList.Count != 0)
      return;

    for (int i = 0; i < GlobalConsts.NumberLevelOfCategorys.Length; i++)
    {
      string name = string.Empty ;
      // Names and icons are chosen by index; an index beyond 2 keeps an empty name and no icon.
      if(i == 0){
        name = "Battle field";
      }
      else if(i == 1)
      {
        name = "Tank War";
      }
      else if(i == 2)
      {
        name = "Classic";
      }

      Category category = new Category(name);
      // Ids run 0, 100, 200, and so on. Level numbers are offset by this Id, so categories with
      // fewer than 100 levels don't share level keys.
      category.Id = i * 100;
      category.NumberLevel = GlobalConsts.NumberLevelOfCategorys[i];
      categoryList.Add(category);

      if(i == 0){
        category.Icon = iconTankField;
      }else if(i == 1)
      {
        category.Icon = iconTankWar;
      }else if(i == 2)
      {
        category.Icon = iconClassic;
      }

      // The first level of every category (Id + 1, for example 101) is written as unlocked on
      // every run.
      PlayerPrefs.SetInt("LevelUnlock" + (category.Id + 1) , 1);

      // Written only when the key is absent, so stored progress is kept.
      if (!PlayerPrefs.HasKey("LevelMaxUnlockCategory" + category.Id))
        PlayerPrefs.SetInt("LevelMaxUnlockCategory" + category.Id, 1);
    }

  }

  void Start() {
    UpdateTittleCategory();
  }

  public void ClickNextCategory() {
    NumberCurrentCategory++;

    UpdateTittleCategory();
    managermentPageList.UpdateWhenClickChangeCategory();
    EffectsOnCategory();
  }

  public void ClickPreviousCategory() {
    NumberCurrentCategory--;

    UpdateTittleCategory();
    managermentPageList.UpdateWhenClickChangeCategory();
    EffectsOnCategory();
  }
  void UpdateTittleCategory() {
    titleCategory[0].transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(230,50);
    foreach (var item in titleCategory) {
      item.text = categoryList[NumberCurrentCategory].Name;
    }
  }

  void EffectsOnCategory() {
    // Squashes the page list vertically over 0.05 s, then restores it over 0.1 s.
    ListPage.transform.DOScaleY(0,0.05f).OnComplete(delegate() {
      ListPage.transform.DOScaleY(1,0.1f);
    });
  }


}
// Class này chứa đựng thông tin của từng catogery 
// Be careful !! 
public class Category {

	private Sprite icon;
	private int id; 
	private int numberLevel;

	private int _numberPage;
	private int currentPage;

  private string name;
  
  public Category(string _name)
  {
    name = _name;
  }
  public Sprite Icon {
    get { return icon; }
    set { icon = value; }
  }

  public int Id {
    get { return id; }
    set { id = value; }
  }

  public int NumberLevel {
    get { return numberLevel; }
    set { numberLevel = value; }
  }

  public int NumberPage
  {
    get
    {
      // Recomputed from NumberLevel on every read.
      _numberPage = CaculatorPage.CaculatorPageFromLevelNumber(NumberLevel);

      return _numberPage;
    }
  }
	
  public int CurrentPage {
    get { return currentPage; }
    set { currentPage = value; }
  }

  public string Name
  {
    get {
      return name; 
    }
  }
}

/// <summary>
/// Caculators the page.
/// </summary>
public static class CaculatorPage {

  /// <summary>
  /// Rounds up to whole pages of 12. For example, 0 gives 0, 12 gives 1, and 13 gives 13 / 12 + 1 =
  /// 2.
  /// </summary>
  public static int CaculatorPageFromLevelNumber(this int levelNumber)
  {
    int numberPage = 0;

    var check = levelNumber % 12;
    if(levelNumber != 0 && check !=0)
    {
      numberPage = (levelNumber / 12) + 1;
    }
    else
    {
      numberPage = (levelNumber / 12) ;
    }

    return numberPage;
  }

}
