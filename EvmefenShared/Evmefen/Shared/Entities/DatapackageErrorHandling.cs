/*
 * Bundles a DataPackage with flat lists of all its items and all its buildings, built once in the
 * constructor, so validators such as GoldCashFormula.HasError can search everything in one place.
 */
using Evmefen.Shared.Entities.Items;
using System.Collections.Generic;
using System.Linq;

namespace Evmefen.Shared.Entities
{
    public class DatapackageErrorHandling
    {
        public DatapackageErrorHandling(DataPackage datapackage)
        {
            DataPackage = datapackage;
            AllItems = datapackage.GetAllItems();
            AllGebaeude = new List<Gebaeude>();
            AllGebaeude.AddRange(datapackage.FeatureGebaeude.Cast<Gebaeude>());
            AllGebaeude.AddRange(datapackage.TrainingsGebaeude.Cast<Gebaeude>());
            AllGebaeude.AddRange(datapackage.ItemGebaeude.Cast<Gebaeude>());
            AllGebaeude.AddRange(datapackage.LootboxGebaeude.Cast<Gebaeude>());
            AllGebaeude.AddRange(datapackage.DekoGebaeude.Cast<Gebaeude>());
            AllGebaeude.AddRange(datapackage.LandschaftsGebaeude.Cast<Gebaeude>());
            // The transfer market is a single building added with Add, while the six other groups
            // are collections cast to Gebaeude.
            AllGebaeude.Add(datapackage.TransfermarktGebaeude);
        }

        public DataPackage DataPackage { get; private set; }
        public List<Item> AllItems { get; private set; }
        public List<Gebaeude> AllGebaeude { get; private set; }
    }
}
