/*
 * Moves the page list one page width per next or previous click, keeping the current category's
 * CurrentPage and the two buttons in step. Each move tweens the list to an absolute x of -1280
 * times the net click count. During the half-second tween, the buttons are disabled and the page
 * list's IsMoveList flag is set, so pages recycle while the list slides.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class MovementListPage : MonoBehaviour {
  
  [SerializeField] private GameObject list;
  [SerializeField] public Button btnNext ;
  [SerializeField] public Button btnPrevious;
  [SerializeField] private CategoryMangerment catogery;
  [SerializeField] private MangermentPageList managermentPageList;

  private int numberMove = 0;
  private int distanceMove = -1280;

  public void ClickNext() {
    CategoryMangerment.CurrentCategory.CurrentPage ++ ;

    // Clamps at the last page: with 5 pages, reaching index 4 (above 5 - 2) pins CurrentPage there
    // and turns next off.
    if(CategoryMangerment.CurrentCategory.CurrentPage > CategoryMangerment.CurrentCategory.NumberPage - 2)
    {
      CategoryMangerment.CurrentCategory.CurrentPage = CategoryMangerment.CurrentCategory.NumberPage  - 1;
      btnNext.interactable = false;
      btnPrevious.interactable = true;
    }
    else
    {
      btnPrevious.interactable = true;
      btnNext.interactable = true;
    }
   
    numberMove++;
    MoveList(numberMove);
  }

  public void ClickPrevious() {
    CategoryMangerment.CurrentCategory.CurrentPage-- ;
    if(CategoryMangerment.CurrentCategory.CurrentPage < 1)
    {
      CategoryMangerment.CurrentCategory.CurrentPage = 0 ;
      btnPrevious.interactable = false;
      btnNext.interactable = true;
    }
    else
    {
      btnPrevious.interactable = true;
      btnNext.interactable = true;
    }

    numberMove--;
    MoveList(numberMove);
  }

  void Start() {
    StartCoroutine(ResetPostionPageButton());
  }

  IEnumerator ResetPostionPageButton() {
    // MoveList(0) runs after the first frame ends; it also sets IsMoveList, so the page list
    // measures distances for the first time.
    yield return new WaitForEndOfFrame();
    MoveList(0);
  }

  void MoveList(int _numberClick) {
    // Uses enabled rather than interactable, so clicks are ignored during the tween without
    // changing the greyed-out state set above.
    btnNext.enabled = btnPrevious.enabled = false;
    managermentPageList.IsMoveList = true;
    list.transform.DOLocalMoveX(distanceMove * _numberClick, 0.5f , false).SetEase(Ease.Linear).OnComplete(delegate() {
      btnNext.enabled = btnPrevious.enabled = true;
      managermentPageList.IsMoveList = false;
    });
  }
}
