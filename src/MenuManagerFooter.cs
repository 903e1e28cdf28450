/*
 * Toggles an Animator's IsOpen flag from a UI click and lets its CanvasGroup, if present, take
 * input only when the flag is now true.
 */
using UnityEngine;

public class MenuManagerFooter : MonoBehaviour {

    public void OnClickButton(Animator animator)
    {
        animator.SetBool("IsOpen", !animator.GetBool("IsOpen"));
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
