/*
 * Eases this object toward Target each frame with a frame-rate-scaled lerp, and while IsTribbling
 * adds a bouncing offset along the direction the Target moved since the last frame. After
 * positioning, it derives the ball's scale, the shadow's offset and the shadow's alpha from this
 * object's z position.
 */
using Evmefen.Framework.Platform.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Spielzug
{
    public class Fussball : MonoBehaviour
    {
        public Transform Target;
        public Transform Ball;
        public Image Shadow;

        public bool IsTribbling;

        private const float LerpModifier = 25;
        private const float TribbleStartVelocity = 100;
        private const float TribbleVelocityReduction = 250;

        private Vector3 lastposition;
        private float offset;
        private float velocity;
        private float modifier;

        void Start()
        {
            lastposition = transform.position;
            velocity = 0;
            offset = 0;
            // The bounce distance is scaled by the root's x scale, so it stays proportional when
            // the whole hierarchy is scaled.
            modifier = transform.root.localScale.x;
        }

        void Update()
        {
            if (IsTribbling)
            {
                var offsetVector = Target.position - lastposition;
                lastposition = Target.position;
                // Dropping z keeps the bounce in the screen plane, so the depth used below comes
                // only from the lerp toward Target.
                offsetVector.z = 0;
                
                offset += Time.deltaTime * velocity;
                velocity -= Time.deltaTime * TribbleVelocityReduction;

                // Bounce trace: offset starts at 0, so velocity resets to 100. It then falls at
                // 250 per second and reaches 0 after 0.4 s, with offset peaking at 20. After 0.8 s
                // offset is back at 0 and the bounce restarts.
                if (offset <= 0)
                {
                    velocity = TribbleStartVelocity;
                }

                var target = offsetVector.normalized * offset * modifier;
                transform.position = Vector3.Lerp(transform.position, Target.position + target, Time.deltaTime * LerpModifier);
            }
            else
            {
                velocity = 0;
                offset = 0;
                transform.position = Vector3.Lerp(transform.position, Target.position, Time.deltaTime * LerpModifier);
            }

            // With z = 10, the scale is 0.9, the shadow sits at (-15, 15) and its alpha is 0.75 +
            // 0.15 = 0.9.
            var fromCamera = transform.position.z;

            Ball.localScale = Vector3.one * (1f - fromCamera * 0.01f);
            Shadow.transform.localPosition = new Vector3(-1f, 1f, 0) * (fromCamera * 2f - 5);
            Shadow.color = Shadow.color.SetAlpha(0.75f + fromCamera * 0.015f);
        }
    }
}
