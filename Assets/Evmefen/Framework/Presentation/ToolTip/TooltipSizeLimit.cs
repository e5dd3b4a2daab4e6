/*
 * Caps a tooltip's width at HorizontalLimit. The layout first measures the natural size, then
 * LayoutElement.preferredWidth is set to the smaller of that width and the limit: a natural width
 * of 2000 becomes 1600, while 900 stays 900. Start must have run before UpdateSize.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Framework.Presentation.ToolTip
{
    public class TooltipSizeLimit : MonoBehaviour
    {
        private const int HorizontalLimit = 1600;

        private RectTransform rectTransform;
        private LayoutElement layout;

        public IEnumerator UpdateSize()
        {
            layout.enabled = false; // DEACTIVATE, BECAUSE THE SIZE WE GET IS OUTDATED
            // One frame lets the layout recompute without the old preferred width.
            yield return null; //WAIT TILL CONTENT SIZE IS SET
            Vector2 size = this.rectTransform.sizeDelta;

            layout.preferredWidth = Mathf.Min(size.x, HorizontalLimit);
            layout.enabled = true; // RE-ACTIVATE
        }

        private void Start()
        {
            this.rectTransform = GetComponent<RectTransform>();
            layout = GetComponent<LayoutElement>();
        }
    }
}
