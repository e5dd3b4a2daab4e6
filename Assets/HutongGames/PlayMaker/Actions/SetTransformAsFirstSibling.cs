/*
 * On entry, resolves the owner-default target and, if it exists, makes its transform the first
 * child of its parent. Then it finishes at once, whether or not a target was found.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Transform)]
	[Tooltip("Move the transform to the start of the local transform list.")]
	public class SetTransformAsFirstSibling : FsmStateAction
	{
		[RequiredField]
		[Tooltip("The Game Object to move as first sibling.")]
		public FsmOwnerDefault gameObject;

		public override void Reset()
		{
			gameObject = null;
		}

		public override void OnEnter()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (go != null)
			{
				go.transform.SetAsFirstSibling();
			}

			Finish();
		}
	}
}
