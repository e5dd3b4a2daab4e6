using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    /// <summary>
    /// Keeps a UI element over a target in the game world.
    /// </summary>
    public class HoverOver3DElement : MonoBehaviour
    {
        public Transform BuildingLabelTarget;

        /// <summary>
        /// Runs in LateUpdate, so target and camera movement made in Update is already applied this
        /// frame.
        /// </summary>
        protected virtual void LateUpdate()
        {
            // Without a target or a main camera, the element keeps its last position.
            if (BuildingLabelTarget == null || Camera.main == null)
            {
                return;
            }

            transform.position = Camera.main.WorldToScreenPoint(BuildingLabelTarget.position);
        }
    }
}
