/*
 * On entry, places GameObject at a world position and finishes. The position is Target's position
 * if Target is set, otherwise TargetPosition, and Offset is added in both cases. For example, with
 * Target at (10,20,0) and Offset (0,5,0), the object moves to (10,25,0).
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Tooltip = HutongGames.PlayMaker.TooltipAttribute;

namespace PlayMaker.CustomActions.Transform
{
    [ActionCategory(ActionCategory.GameObject)]
    public class SetUiPosition : FsmStateAction
    {
        [UIHint(UIHint.Variable)]
        [Tooltip("GameObject to set its position")]
        public FsmGameObject GameObject;

        [Tooltip("GameObject to use position")]
        public FsmGameObject Target;

        [Tooltip("Position to move to, if GameObject is not set")]
        public FsmVector3 TargetPosition;

        [Tooltip("Offset to add on TargetPosition")]
        public FsmVector3 Offset;

        public override void OnEnter()
        {
            if (GameObject.Value == null)
            {
                // Returns without calling Finish, so when GameObject is empty this action never
                // reports itself finished for the state.
                return;
            }

            var targetPos = TargetPosition.Value;

            if (Target.Value != null)
            {
                targetPos = Target.Value.transform.position;
            }

            targetPos += Offset.Value;

            GameObject.Value.transform.position = targetPos;

            Finish();
        }
    }
}
