/*
 * Each frame, moves GameObject toward Target's position, or toward TargetPosition when Target is
 * empty, at a speed given as a fraction of the screen width per second. Once it is within the
 * finish distance, or the next step would overshoot, Done may finish the action and send
 * finishEvent. When FinishWhenCloseDistanceReached is false, Done does nothing, and the action
 * keeps running and stepping as needed.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Tooltip = HutongGames.PlayMaker.TooltipAttribute;

[ActionCategory(ActionCategory.GameObject)]
public class UiMoveTo : FsmStateAction
{
    [UIHint(UIHint.Variable)]
    [Tooltip("GameObject to move")]
    public FsmGameObject GameObject;

    [Tooltip("GameObject to move to")]
    public FsmGameObject Target;

    [Tooltip("Position to move to, if GameObject is not set")]
    public FsmVector3 TargetPosition;

    [Tooltip("Speed relativ to the screen width")]
    public FsmFloat Speed;

    [Tooltip("Distance relativ to the screen width when the movement is done. Is only used, if target is not set.")]
    public FsmFloat FinishDistance;

    [Tooltip("Only use move on y axis")]
    public FsmBool OnlyYAxis;

    public FsmBool UseActorWidthAsFinishDistance = true;
    public FsmBool FinishWhenCloseDistanceReached = true;

    [Tooltip("Event to send when the Finish Distance is reached.")]
    public FsmEvent finishEvent;

    private float scaleModifier;

    public override void OnEnter()
    {
        base.OnEnter();

        if (GameObject.Value == null)
        {
            return;
        }

        // The root x scale is captured once on entry and is used only for the width-based finish
        // distance.
        scaleModifier = GameObject.Value.transform.root.localScale.x;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

        if (GameObject.Value == null)
        {
            return;
        }

        // For example, with Screen.width 1920 and Speed 0.5, the speed is 960 units per second, or
        // 16 per frame at 60 fps.
        var speed = Speed.Value * Screen.width;

        var target = TargetPosition.Value;

        var finishDistance = FinishDistance.Value * Screen.width;

        if (Target.Value != null)
        {
            target = Target.Value.transform.position;

            var rectTransform = Target.Value.GetComponent<RectTransform>();

            // When Target has a RectTransform and the flag is on, 90% of the target's rect width
            // times the scale replaces FinishDistance. For example, a width of 100 at scale 1
            // finishes within 90 units.
            if (rectTransform != null && UseActorWidthAsFinishDistance.Value)
            {
                var rect = rectTransform.rect;
                finishDistance = (rect.width * 0.9f) * scaleModifier;
            }
        }

        var vector = target - GameObject.Value.transform.position;

        if (vector.magnitude >= finishDistance)
        {
            Vector3 distVector = vector.normalized * speed * Time.deltaTime;

            // Only the step loses its x part. The overshoot test below still uses the full vector
            // to the target.
            if (OnlyYAxis.Value)
            {
                distVector.x = 0;
            }

            var newPosition = GameObject.Value.transform.position + distVector;
            var newVector = target - newPosition;

            var velocityDot = Vector3.Dot(vector.normalized, newVector.normalized);
            // A negative dot product means the step would carry the object past the target, so the
            // object snaps to the target instead.
            if (velocityDot >= 0)
            {
                GameObject.Value.transform.position = newPosition;
            }
            else
            {
                GameObject.Value.transform.position = target;
                Done();
            }
        }
        else
        {
            Done();
        }
    }

    private void Done()
    {
        if (FinishWhenCloseDistanceReached.Value)
        {
            // Finish runs before the event is sent.
            Finish();
            Fsm.Event(finishEvent);
        }
    }
}
