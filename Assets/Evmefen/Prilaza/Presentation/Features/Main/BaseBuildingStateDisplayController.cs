/*
 * Holds the state prefab, the parent for its instances, and the buildings root that subclasses
 * scan.
 */
#region

using UnityEngine;

#endregion

namespace Evmefen.Prilaza.Presentation.Features.Main
{
    public class BaseBuildingStateDisplayController : MonoBehaviour
    {
        public GameObject StatePrefab;
        public Transform PrefabParent;
        public Transform BuildingsParent;
    }
}
