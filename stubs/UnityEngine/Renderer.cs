// Stand-in for Unity's Renderer: holds its material and shadow mode; nothing is drawn.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material materialValue;

        public bool enabled { get; set; } = true;

        public Material material
        {
            get { return materialValue ?? (materialValue = new Material { name = name }); }
            set { materialValue = value; }
        }

        public ShadowCastingMode shadowCastingMode { get; set; }
    }
}
