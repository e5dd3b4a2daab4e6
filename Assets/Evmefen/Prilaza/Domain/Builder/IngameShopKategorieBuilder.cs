/*
 * Builds a category wrapper from the category entity and its already built container wrappers,
 * pricing it with the container builder's shared rule.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Builder
{
    public class IngameShopKategorieBuilder
    {
        public IngameShopKategorie Kategorie { get; set; }

        public List<int> AvailableKategories { get; set; }

        public List<IngameShopContainerWrapper> Container { get; set; }

        public IngameShopKategorieWrapper Build(IngameShopKategorieWrapper instance)
        {
            instance.Entity = Kategorie;
            instance.Containers = Container;

            ResourceType resourceType;
            instance.Price = IngameShopContainerBuilder.GetPreis(Kategorie.PreisPrilazaCoin, Kategorie.PreisEuro, Kategorie.PreisKraftKnowHow, Kategorie.PreisTechnikKnowHow, Kategorie.PreisPsychologieKnowHow, out resourceType);
            instance.ResourceType = resourceType;

            // A free category is never locked. A priced one is locked unless its id is in
            // AvailableKategories, which must not be null.
            instance.IsLocked = instance.Price > 0 && !AvailableKategories.Contains(Kategorie.Id);
            instance.IsAvailable = true;

            foreach (var container in Container)
            {
                // Each container wrapper gets a back reference to this category wrapper.
                container.Kategorie = instance;
            }

            return instance;
        }
    }
}
