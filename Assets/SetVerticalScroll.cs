/*
 * On entry, turns vertical scrolling on or off on the first ScrollRect found on the owner-default
 * target or its children, and then finishes. If none is found, only the finish happens.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.UI;

[ActionCategory("Transform")]
public class SetVerticalScroll : FsmStateAction
{
     [RequiredField]
    public FsmOwnerDefault GameObject;
    
    [UnityEngine.Tooltip("Is vertical Scroll of scrollrect enabled.")]
    public FsmBool Value;

    public override void OnEnter()
    {
        var scrollRect = Fsm.GetOwnerDefaultTarget(GameObject).GetComponentInChildren<ScrollRect>();

        if (scrollRect != null)
        {
            scrollRect.vertical = Value.Value;
        }
        
        Finish();
    }
}
