/*
 * A UI Graphic that renders no geometry and ignores material and vertex dirty notifications.
 */
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation
{
    public class NonDrawingGraphic : Graphic
    {
        public override void SetMaterialDirty() { }

        public override void SetVerticesDirty() { }
		
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            // Clearing leaves the mesh empty.
            vh.Clear();
        }
    }
}
