/*
 * Opens and closes a footer panel through its Animator's IsOpen flag. UpdateState lets the
 * CanvasGroup take input only while the Open state plays. Awake zeroes the panel's offsets so it
 * matches its anchors.
 */
using UnityEngine;

public class ManageFooter : MonoBehaviour {
    public bool IsOpen
    {
        get { return _animator.GetBool("IsOpen"); }
        set { _animator.SetBool("IsOpen", value); }
    }
    private Animator _animator;
    private CanvasGroup _canvasGroup;

    public void Awake()
    {
        _animator = GetComponent<Animator>();
        _canvasGroup = GetComponent<CanvasGroup>();
        var rectTransform = GetComponent<RectTransform>();
        rectTransform.offsetMax = rectTransform.offsetMin = new Vector2(0, 0);
    }

    public void UpdateState()
    {
        var state = _animator.GetCurrentAnimatorStateInfo(0);
        // Checks only layer 0, so during a transition into Open the panel still counts as hidden.
        bool isVisable = state.IsName("Open");
        _canvasGroup.blocksRaycasts = _canvasGroup.interactable = isVisable;
    }
}
