// Stand-in for Unity's Physics: there are no colliders to hit, so a raycast hits nothing, except the object that a touch is on while the player delivers it (TouchedObject, stand-in only).
namespace UnityEngine
{
    public static class Physics
    {
        private const int DefaultRaycastLayers = ~(1 << 2);

        // Stand-in only: while the player delivers a touch on this object, a raycast hits its collider (made on first ask on a placeholder).
        public static GameObject TouchedObject { get; set; }

        // Stand-in only: the point of the touched object that a dragged touch is on (else its position).
        public static Vector3? TouchedPoint { get; set; }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            var target = TouchedObject;
            if (target == null || !target.activeInHierarchy || ((1 << target.layer) & layerMask) == 0)
            {
                return false;
            }
            var collider = target.GetComponent<Collider>();
            float distance = Vector3.Distance(ray.origin, target.transform.position);
            if (collider == null || !collider.enabled || distance > maxDistance)
            {
                return false;
            }
            hitInfo = new RaycastHit { collider = collider, point = TouchedPoint ?? target.transform.position, distance = distance };
            return true;
        }
    }
}
