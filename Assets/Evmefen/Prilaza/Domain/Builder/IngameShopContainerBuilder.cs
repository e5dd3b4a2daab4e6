/*
 * Turns a shop container entity into a wrapper used for display and purchase checks. It expands
 * the container's item list and derives the price and currency, the remaining purchase count,
 * affordability and the club-level gate. Container and BoughtAmount must be set before Build is
 * called; KategorieId is not read here. GetPreis is shared with the category builder, so
 * containers and categories follow the same single-currency price rule.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Builder
{
    public class IngameShopContainerBuilder
    {
        public IngameShopContainer Container { get; set; }

        public int KategorieId { get; set; }

        public int BoughtAmount { get; set; }

        public IngameShopContainerWrapper Build(IngameShopContainerWrapper instance)
        {
            var dataPackageRepository = IoC.Get<IDataPackageRepository>();

            instance.Entity = Container;
            // Each entry is repeated max(1, AnzahlItems) times and then looked up by name. An
            // entry with AnzahlItems 3 yields three items, and one with 0 still yields one.
            instance.Items = Container.Items.SelectMany(x => Enumerable.Repeat(x.Name, System.Math.Max(1, x.AnzahlItems))).Select(x => dataPackageRepository.GetItem(x)).ToList();

            ResourceType currencyType;
            instance.Price = GetPreis(Container.PreisPrilazaCoin, Container.PreisEuro, Container.PreisKraftKnowHow, Container.PreisTechnikKnowHow, Container.PreisPsychologieKnowHow, out currencyType);
            instance.CurrencyType = currencyType;

            // A KaufLimit of zero or less means unlimited (int.MaxValue). Otherwise a limit of 5
            // with 2 bought leaves 3, and buying more than the limit gives a negative count.
            instance.PurchasesLeft = Container.KaufLimit <= 0 ? int.MaxValue : Container.KaufLimit - BoughtAmount;
            instance.HasPurchasesLeft = instance.PurchasesLeft > 0;
            // A free price skips the resource lookup.
            instance.HasEnoughMoneyToBuy = instance.Price == 0 || IoC.Get<IResourcesRepository>().HasEnough(instance.CurrencyType, instance.Price);
            instance.IsClubLevelTooLow = Container.MindestLevel > IoC.Get<IClublevelRepository>().Get();

            return instance;
        }

        /// <summary>
        /// Ein Preis im Shop ist in genau einer Währung angegeben; ohne Preis ist er kostenlos
        /// </summary>
        public static int GetPreis(int prilazaCoin, int euro, int kraftKnowHow, int technikKnowHow, int psychologieKnowHow, out ResourceType currencyType)
        {
            var preise = new Dictionary<ResourceType, int>
            {
                { ResourceType.PrilazaCoins, prilazaCoin },
                { ResourceType.Euro, euro },
                { ResourceType.KraftKnowHow, kraftKnowHow },
                { ResourceType.TechnikKnowHow, technikKnowHow },
                { ResourceType.PsychologieKnowHow, psychologieKnowHow }
            };

            // Picks the first entry with a positive value, and negative values count like zero. If
            // no value is positive, the default pair comes back, so the price is 0 and the
            // currency is Free. Example: coins 0 and euro 50 give Euro and 50.
            var preis = preise.FirstOrDefault(x => x.Value > 0);
            currencyType = preis.Value > 0 ? preis.Key : ResourceType.Free;
            return preis.Value;
        }
    }
}
