/*
 * Message sent through IEventSystem to report a tab event, such as a button press, together with
 * the index of the tab concerned.
 */
using Evmefen.Framework.Presentation.Tabs;
using UnityEngine;

namespace Evmefen.Framework.Presentation.Tabs
{
    public class TabEventPayload
    {
        public TabEvents TabEvent;
        public int TabIndex;

        public TabEventPayload(TabEvents tapEvent, int tabIndex)
        {
            this.TabEvent = tapEvent;
            this.TabIndex = tabIndex;
        }
    }
}
