/*
 * Pairs an ItemGebaeude event with the unique id of the item it concerns.
 */
namespace Evmefen.Prilaza.Presentation.Features.ItemGebaeude {
    public class ItemGebaeudePayload {
        public ItemGebaeudeEvents Event;
        public string UniqueId;

        /// <summary>
        /// Events without an item get an empty string as the id instead of null.
        /// </summary>
        public ItemGebaeudePayload(ItemGebaeudeEvents ev) {
            this.Event = ev;
            this.UniqueId = string.Empty;
        }

        public ItemGebaeudePayload(ItemGebaeudeEvents ev, string uniqueId) {
            this.Event = ev;
            this.UniqueId = uniqueId;
        }
    }
}
