/*
 * A builder that only copies Entity onto the given wrapper and returns that same instance.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Builder
{
    public class ItemFreischaltungWrapperBuilder
    {
        public ItemFreischaltung Entity { get; set; }

        public ItemFreischaltungWrapper Build(ItemFreischaltungWrapper instance)
        {
            instance.Entity = Entity;
            return instance;
        }
    }
}
