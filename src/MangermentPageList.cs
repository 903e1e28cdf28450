/*
 * Runs a looping carousel of page objects for the current category, each page holding a row of
 * level buttons. While MovementListPage slides the list, Update measures each page's distance from
 * a center point. Any page that drifts too far is moved to the other end by three page widths, and
 * its page number shifts by three, so a few page objects can show any number of pages. On a
 * category change, it renumbers the center page and its two neighbours from the category's
 * CurrentPage and updates the next and previous buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class MangermentPageList : MonoBehaviour {

  [SerializeField]
  private Transform center;

  [SerializeField]
  private CategoryMangerment category ;

  [SerializeField]
  private MovementListPage movementListPage;
  
	private float distanceBetweenList;
	private float[] distanceListToCenter ;
	private float[] distanceAbs ;

	private bool isCheckPositionPageList = false ;

	private int pageCenter = 0;
  public List<PageButtonManager> pageList = new List<PageButtonManager>();
	public int PageCenter
	{
		// Picks the page whose last measured distance from center is smallest; on a tie the later
		// index wins. Before the list first moves, all distances are zero, so the last index is
		// returned.
		get {
			
			for(int i = 0 ; i < pageList.Count ; i ++)
			{
				distanceAbs[i] = Mathf.Abs(distanceListToCenter[i]);
			}

			float minDistance = Mathf.Min(distanceAbs);
			for(int i = 0 ; i < pageList.Count ; i ++)
			{
				if(minDistance == distanceAbs[i])
				{
					pageCenter = i;
				}
			}

			return pageCenter;		
		}
    
  }

  public bool IsMoveList {
    get { return isCheckPositionPageList; }
    set { isCheckPositionPageList = value; }
  }
  

	void Awake () {	    
	}
	void Start () {
    // Spacing comes from the first two pages, so the list needs at least two evenly spaced
    // entries.
    distanceBetweenList = pageList[1].transform.position.x - pageList[0].transform.position.x;
    distanceListToCenter = new float[pageList.Count];
    distanceAbs = new float[pageList.Count];
    // Set lại trang cho từng cái button page
    int i = CategoryMangerment.CurrentCategory.CurrentPage ;
    foreach (var page in pageList)
    {
      page.NumberPage = i;
      i++;
    }

    // Enable Button Change Page 
    EnableButtonChangePage();
	}
	

  void Update() {
    // Check xem List có đang di chuyển không
    if (IsMoveList == false)
      return;
    UpdatePosition();
  }
	
  void UpdatePosition()
  {
    // Tính toán khoảng cách từng trang từ tâm 
    for (int i = 0 ; i <pageList.Count ; i ++)
    {
      distanceListToCenter[i] = pageList[i].transform.position.x - center.position.x;

      // A page more than one spacing plus 200 units right of center jumps three spacings left and
      // its number drops by three. The next check mirrors this for pages too far left.
      if(distanceListToCenter[i] >  distanceBetweenList + 200)
      {
        float positionX ;
        float positionY ;
        
        positionX = pageList[i].transform.position.x - (distanceBetweenList * 3) ;
        positionY = pageList[i].transform.position.y;

        pageList[i].transform.position = new Vector3(positionX,positionY , 0);
        pageList[i].NumberPage -= 3;
      }

      if(distanceListToCenter[i]  < - (distanceBetweenList  + 200))
      {
        float positionX ;
        float positionY ;
        
        positionX = pageList[i].transform.position.x + (distanceBetweenList * 3) ;
        positionY = pageList[i].transform.position.y;
        
        pageList[i].transform.position = new Vector3(positionX,positionY , 0);
        pageList[i].NumberPage += 3;
      }
    }
  }

  //******CATORGERY CHANGED******//
  public void UpdateWhenClickChangeCategory()
  {
    // Reading PageCenter also sets pageCenter, which the neighbour lookups below rely on.
    pageList[this.PageCenter].NumberPage = CategoryMangerment.CurrentCategory.CurrentPage;
    EnableButtonChangePage();

    // Neighbours wrap around the list ends, so with the center at index 0 the previous page is the
    // last entry.
    int i = pageCenter - 1 ;
    if(i <0)
      i = pageList.Count - 1 ;
    pageList[i].NumberPage = CategoryMangerment.CurrentCategory.CurrentPage - 1;

    int j = pageCenter + 1 ;
    if(j >pageList.Count -1 )
      j = 0;
    pageList[j].NumberPage = CategoryMangerment.CurrentCategory.CurrentPage + 1;
  }

  /// <summary>
  /// Next is off on the last page and previous is off on the first, so a one-page category has
  /// both off.
  /// </summary>
  private void EnableButtonChangePage()
  {
    if (CategoryMangerment.CurrentCategory.CurrentPage == 0)
    {
      // With one page, next stays off as well; with three, it is on.
      movementListPage.btnNext.interactable = CategoryMangerment.CurrentCategory.NumberPage > 1;
      movementListPage.btnPrevious.interactable = false;
    }
    else if (CategoryMangerment.CurrentCategory.CurrentPage == CategoryMangerment.CurrentCategory.NumberPage - 1)
    {
      movementListPage.btnNext.interactable = false;
      movementListPage.btnPrevious.interactable = true;
    }
    else
    {
      movementListPage.btnNext.interactable = true;
      movementListPage.btnPrevious.interactable = true;
    }
  }
}
