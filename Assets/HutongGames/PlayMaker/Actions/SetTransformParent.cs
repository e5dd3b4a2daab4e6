/*
 * On entry, re-parents the owner-default target under the transform of the parent variable's
 * GameObject and then finishes. An empty parent variable passes a null transform to SetParent,
 * which moves the object to the scene root. If no target resolves, the call is skipped, but the
 * action still finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Transform)]
	[Tooltip("Sets the Parent of a Game Object. It uses the Transform.SetParent method")]
	public class SetTransformParent : FsmStateAction
	{
		[RequiredField]
		[Tooltip("The Game Object to parent.")]
		public FsmOwnerDefault gameObject;

		[Tooltip("The new parent for the Game Object.")]
		public FsmGameObject parent;

		[Tooltip("If true, the parent-relative position, scale and rotation is modified such that the object keeps the same world space position, rotation and scale as before.")]
		public FsmBool worldPositionStays;

		public override void Reset()
		{
			gameObject = null;
			parent = null;
			// By default the child keeps its world position, rotation and scale when it is
			// re-parented.
			worldPositionStays = true;
		}

		public override void OnEnter()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			var parentObj = parent.Value;
			UnityEngine.Transform parentTransform = null;
			if (parentObj != null)
				parentTransform = parentObj.transform;
			if (go != null)
				go.transform.SetParent(parentTransform, worldPositionStays.Value);

			Finish();
		}
	}
}
