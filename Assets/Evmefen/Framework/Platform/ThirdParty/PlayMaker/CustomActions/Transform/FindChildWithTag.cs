/*
 * On entry, calls the GetChildByTag extension on the GameObject variable's transform with the
 * WithTag value, writes that child's GameObject into TargetObject and finishes in the same frame.
 */
using HutongGames.PlayMaker;
using Evmefen.Framework.Platform.Extensions;

namespace Evmefen.Framework.Platform.ThirdParty.PlayMaker.CustomActions.Transform
{
    [ActionCategory(ActionCategory.GameObject)]
    public class FindChildWithTag : FsmStateAction
    {
        [UIHint(UIHint.Variable)] [Tooltip("GameObject to fild child in")]
        public FsmGameObject GameObject;

        [UIHint(UIHint.Tag)]
        [Tooltip("The Tag to search for. If Child Name is set, both name and Tag need to match.")]
        public FsmString WithTag;

        [UIHint(UIHint.Variable)] [Tooltip("The found gameobject")]
        public FsmGameObject TargetObject;

        public override void OnEnter()
        {
            base.OnEnter();

            // Nothing here checks for null, so GameObject.Value must hold an object before the
            // state is entered, and the extension must return a child whose gameObject can be
            // read.
            var result = GameObject.Value.transform.GetChildByTag(WithTag.Value);
            TargetObject.Value = result.gameObject;

            Finish();
        }
    }
}
