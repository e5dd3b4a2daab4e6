/*
 * Inspector-editable pairing of a prefab with the RectTransform to parent it under.
 */
using UnityEngine;

namespace Evmefen.Framework.Presentation.Tabs
{
    [System.Serializable]
    public class ViewPrefabEntry
    {
        public GameObject Prefab;
        public RectTransform ParentTransfrom;
    }
}
