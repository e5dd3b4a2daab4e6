// Stand-in for Unity's Collider and BoxCollider: hold their enabled flag and box (no physics).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;
    }
}
