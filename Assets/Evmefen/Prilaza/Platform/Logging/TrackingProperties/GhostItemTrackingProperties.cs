/*
 * Collects diagnostics for a training-item list as tracking properties. It records the given
 * reason, item id and tab id, together with how many entries, tabs and item groups exist at that
 * moment.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Generic.HorizontalItemSelect;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class GhostItemTrackingProperties : BaseTrackingProperties
    {
        private string reason;
        private DynamicHorizontalList list;
        private int id;
        private int tabId;
        private List<TrainingsitemTyp> tabs;
        private Dictionary<TrainingsitemTyp, List<TrainingsitemWrapper>> items;

        public GhostItemTrackingProperties(string reason, DynamicHorizontalList list, int id, int tabId,
            List<TrainingsitemTyp> tabs, Dictionary<TrainingsitemTyp, List<TrainingsitemWrapper>> items)
        {
            this.reason = reason;
            this.list = list;
            this.id = id;
            this.tabId = tabId;
            this.tabs = tabs;
            this.items = items;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = new Dictionary<string, object>();
            properties.Add("Reason", reason);
            // The entry count is the number of child transforms under the list's EntryParent; it
            // is 0 when the list or its parent is missing.
            properties.Add("List Entries", list == null || list.EntryParent == null ? 0 : list.EntryParent.childCount);
            properties.Add("Item Id", id);
            properties.Add("Tab Id", tabId);
            properties.Add("Tab Count", tabs == null ? 0 : tabs.Count);
            // This counts the item types that have a list in the dictionary, not the total number
            // of items.
            properties.Add("Item Tab Count", items == null ? 0 : items.Count);
            return properties;
        }
    }
}
