/*
 * Carries the newly selected item, possibly null, to publish/subscribe listeners after a selection
 * change.
 */
using Evmefen.Shared.Entities.Items;

namespace Evmefen.Prilaza.Domain.Repositories.Items
{
    public class ItemSetEvent<T> where T : Item
    {
        public T Item { get; private set; }

        public ItemSetEvent(T item)
        {
            Item = item;
        }
    }
}
