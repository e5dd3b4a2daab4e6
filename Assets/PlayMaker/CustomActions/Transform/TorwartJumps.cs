/*
 * Watches the ball every frame and, once it enters a horizontal band centred on the keeper, makes
 * the keeper jump up or down along y toward the ball's side. The jump starts at 400 units per
 * second, loses 200 per second, and is scaled by the ball root's x scale. The action finishes once
 * the speed reaches zero, which takes two seconds and covers about 400 × scale units.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Tooltip = HutongGames.PlayMaker.TooltipAttribute;

namespace PlayMaker.CustomActions.Transform
{
    [ActionCategory(ActionCategory.GameObject)]
    [Tooltip("Custom action for the torwart, so he can jump. :)")]
    public class TorwartJumps : FsmStateAction
    {
        public FsmGameObject TorwartGameObject;

        public FsmGameObject BallGameObject;

        public FsmFloat SizeOfWidthOfCheckBall;

        /// <summary>
        /// The jump state lives in these fields and is reset on each entry, so every state visit
        /// starts by watching again.
        /// </summary>
        private bool isJumping = false;
        private Vector3 jumpDirection;
        private float torwartVelocity;
        private float scale;

        public override void OnEnter()
        {
            base.OnEnter();

            isJumping = false;

            if (BallGameObject.Value == null)
            {
                return;
            }

            // The scale comes from the ball hierarchy's root x scale. If the ball is missing,
            // scale keeps its value from an earlier entry.
            scale = BallGameObject.Value.transform.root.localScale.x;
        }

        public override void OnUpdate()
        {
            base.OnUpdate();

            if (isJumping)
            {
                var transform = TorwartGameObject.Value.transform;

                // At scale 1, the first frame at 60 fps moves about 400/60 ≈ 6.7 units.
                transform.position += torwartVelocity * jumpDirection * scale * Time.deltaTime;

                torwartVelocity -= 200 * Time.deltaTime;

                // After Finish, isJumping stays true, so the watching branch below does not run in
                // this frame.
                if (torwartVelocity <= 0)
                {
                    Finish();
                }
            }

            if (!isJumping)
            {
                var torwartTransform = TorwartGameObject.Value.transform;
                var torwartPosition = torwartTransform.position;

                // For example, with a size of 100 and a scale of 0.5, the band is 50 wide and
                // spans 25 units on each side of the keeper's x.
                float widthOfCheckball = SizeOfWidthOfCheckBall.Value * scale;
                var ballRangeLeft = torwartPosition.x - widthOfCheckball / 2;
                var ballRangeRight = torwartPosition.x + widthOfCheckball / 2;
                var ballTransform = BallGameObject.Value.transform;
                var ballPosition = ballTransform.position;

                if (ballPosition.x < ballRangeLeft || ballPosition.x > ballRangeRight)
                {
                    return;
                }


                // A ball exactly level with the keeper gives a downward jump.
                if (ballPosition.y > torwartPosition.y)
                {
                    jumpDirection = new Vector3(0, 1);
                }
                else
                {
                    jumpDirection = new Vector3(0, -1);
                }

                torwartVelocity = 400;
                isJumping = true;
            }
        }
    }
}
