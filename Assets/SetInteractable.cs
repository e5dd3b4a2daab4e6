/*
 * On entry, sets interactable on the CanvasGroup of the owner-default target to the FSM bool and
 * finishes. The target must resolve and must have a CanvasGroup component.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Transform")]
public class SetInteractable : FsmStateAction
{
    [RequiredField]
    public FsmOwnerDefault GameObject;
    
    [UnityEngine.Tooltip("Is interactable.")]
    public FsmBool Value;

    public override void OnEnter()
    {
        var go = Fsm.GetOwnerDefaultTarget(GameObject);
        go.GetComponent<CanvasGroup>().interactable = Value.Value;
        Finish();
    }
}
