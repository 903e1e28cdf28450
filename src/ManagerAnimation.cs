/*
 * Static helpers that open and close popups. Each helper sets an Animator's IsOpen flag and makes
 * its CanvasGroup block input to match. ShowPopup activates the objects first, while HidePopup
 * leaves them active. DeactiveObj, run as a coroutine, turns the objects off a second later unless
 * ShowPopup has run since, which is tracked through the shared isCallBack flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerAnimation {

	public delegate void CallBack();
  public static bool isCallBack = false;
  public static void HidePopup(Animator hide1 = null, Animator hide2 = null, CallBack callback = null)
  {
    isCallBack = false;
    if (hide1 != null) {
      hide1.SetBool("IsOpen", false);
      OnClickButton(hide1);
    }
    if (hide2 != null){
      hide2.SetBool("IsOpen", false);
      OnClickButton(hide2);
    }
    // The callback runs right away, not after the close animation.
    if (callback != null)
      callback();
  }

  public static void ShowPopup(Animator show1 = null, Animator show2 = null)
  {
    isCallBack = true;
    ActiveObj(show1,show2);
    if (show1 != null)
    {
      show1.SetBool("IsOpen", true);
      OnClickButton(show1);
    }
    if (show2 != null)
    {
      show2.SetBool("IsOpen", true);
      OnClickButton(show2);
    }
  }

  public static IEnumerator DeactiveObj(Animator a1, Animator a2)
  {
    yield return new WaitForSeconds(1f);
    // Skips deactivation if ShowPopup ran during the wait, so a reopened popup stays visible.
    if(!isCallBack)
    {
      if (a1 != null)
        a1.gameObject.SetActive(false);
      if (a2 != null)
        a2.gameObject.SetActive(false);
    }
  }


  private static void ActiveObj(Animator a1 , Animator a2)
  {
    if (a1 != null)
    {
      a1.gameObject.SetActive(true);
    }
    if (a2 != null)
    {
      a2.gameObject.SetActive(true);
    }
  }

  private static void OnClickButton(Animator animator)
  {
    // Animators without a CanvasGroup only get the flag change.
    var group = animator.GetComponent<CanvasGroup>();
    if (group == null)
      return;
    if (animator.GetBool("IsOpen") == false)
    {
      group.blocksRaycasts = false;
      group.interactable = false;
    }
    else
    {
      group.blocksRaycasts = true;
      group.interactable = true;
    }
  }
}
