/*
 * Builds Building_Upgrade tracking properties from the model as it was before the upgrade. It
 * records the building's unique id, its level, and one "Used <id>" entry per intermediate item,
 * taken from that model's upgrade costs.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Presentation.Features.Aufwerten;
using Evmefen.Shared.Entities.Items;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    /// <summary>
    /// Properties of the Building_Upgrade event: the building, the level it had, and how many of each intermediate item the upgrade took.
    /// </summary>
    public class BuildingUpgradeTrackingProperties : BaseTrackingProperties
    {
        private readonly AufwertenModel previousAufwertenModel;
        private readonly IList<ZwischenItem> zwischenItems;

        public BuildingUpgradeTrackingProperties(AufwertenModel previousAufwertenModel, IList<ZwischenItem> zwischenItems)
        {
            this.previousAufwertenModel = previousAufwertenModel;
            this.zwischenItems = zwischenItems;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = new Dictionary<string, object>();
            properties.Add("Building Id", previousAufwertenModel.Wrapper.Entity.UniqueId);
            properties.Add("Building Level", previousAufwertenModel.Wrapper.CurrentGebaeudeLevel);

            foreach (var zwischenItem in zwischenItems)
            {
                // Matches an upgrade cost to the item by id and skips costs that have no item.
                var cost = previousAufwertenModel.AufwertenCosts.FirstOrDefault(x => x.Item != null && x.Item.Id == zwischenItem.Id);
                // An item that is not among the costs is recorded as 0; for example, item 7
                // costing 3 gives "Used 7": 3. Two items with the same id make Dictionary.Add
                // throw.
                properties.Add("Used " + zwischenItem.Id, cost == null ? 0 : cost.NeededAmount);
            }

            return properties;
        }
    }
}
