/*
 * On entry, compares the world distance between the two objects with the rect width of
 * GameObject's RectTransform. It sends IsCloseEvent when the distance is within that width and
 * IsNotCloseEvent otherwise, then finishes. For example, with a width of 100 and a distance of 80,
 * the objects count as close.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Tooltip = HutongGames.PlayMaker.TooltipAttribute;

[ActionCategory(ActionCategory.GameObject)]
public class UICheckIfRectTransformTouching : FsmStateAction
{
    [UIHint(UIHint.Variable)]
    [Tooltip("The First object to compare to.")]
    public FsmGameObject GameObject;

    [UIHint(UIHint.Variable)]
    [Tooltip("The second object to compare to.")]
    public FsmGameObject Target;

    public FsmEvent IsCloseEvent;
    public FsmEvent IsNotCloseEvent;

    public override void OnEnter()
    {
        // The cast requires GameObject to carry a RectTransform. The width is in the rect's local
        // units, while the distance is in world space.
        if (Vector3.Distance(GameObject.Value.transform.position, Target.Value.transform.position) <= ((RectTransform)GameObject.Value.transform).rect.width)
        {
            Fsm.Event(IsCloseEvent);
        }
        else
        {
            Fsm.Event(IsNotCloseEvent);    
        }
        
        Finish();
    }
}
