/*
 * A PlayMaker action that resolves its owner-default target, looks up a child by name on entry,
 * stores the child's GameObject (or null) in TargetObject and finishes in the same frame. It first
 * calls Transform.Find on the target. If that finds nothing, it calls Find on each direct child in
 * turn and stops at the first hit, so only names one or two levels below the target are matched.
 */
using HutongGames.PlayMaker;

namespace Evmefen.Framework.Platform.ThirdParty.PlayMaker.CustomActions.Transform
{
    [ActionCategory(ActionCategory.GameObject)]
    public class FindChildRecursively : FsmStateAction
    {
        [UIHint(UIHint.Variable)] [Tooltip("GameObject to find child in")]
        public FsmOwnerDefault GameObject;

        [UIHint(UIHint.FsmString)] [Tooltip("The Name to search for.")]
        public FsmString ChildName;

        [UIHint(UIHint.Variable)] [Tooltip("The found gameobject")]
        public FsmGameObject TargetObject;

        public override void Reset()
        {
            GameObject = null;
            ChildName = string.Empty;
            TargetObject = null;
        }

        public override void OnEnter()
        {
            DoFindChild();

            Finish();
        }

        private void DoFindChild()
        {
            var castObj = Fsm.GetOwnerDefaultTarget(GameObject);

            // If no target resolves, the method returns early and TargetObject keeps whatever
            // value it held before.
            if (!castObj) return;

            var find = castObj.transform.Find(ChildName.Value);

            if (!find)
                foreach (UnityEngine.Transform child in castObj.transform)
                {
                    find = child.Find(ChildName.Value);
                    if (find) break;
                }

            TargetObject.Value = find != null ? find.gameObject : null;
        }
    }
}
