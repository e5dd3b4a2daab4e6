using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Generic.DragDrop
{
    /// <summary>
    /// Shows the hover highlight of a drop place while a dragged object is over it.
    /// </summary>
    public class DropHoverHandler : MonoBehaviour
    {
        public GameObject HoverHighlight;

        /// <summary>
        /// Pass false to hide the highlight again; nothing in this class resets it.
        /// </summary>
        public void UpdateView(bool isHover)
        {
            HoverHighlight.SetActive(isHover);
        }
    }
}
