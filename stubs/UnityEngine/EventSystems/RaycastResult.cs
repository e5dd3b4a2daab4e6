// Stand-in for Unity's RaycastResult: what a UI raycast hit.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }

        public int sortingOrder;
    }
}
