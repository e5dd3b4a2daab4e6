// Stand-in for Unity's UIVertex: one vertex of a UI mesh.
namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color color;
        public Vector2 uv0;

        public static UIVertex simpleVert
        {
            get { return new UIVertex { color = Color.white }; }
        }
    }
}
