// Stand-in for Unity's UI LayoutElement: holds its layout sizes (no layout pass).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
        public float preferredWidth { get; set; } = -1f;
    }
}
