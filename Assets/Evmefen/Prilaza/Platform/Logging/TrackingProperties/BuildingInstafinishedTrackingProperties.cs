using System.Collections.Generic;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    /// <summary>
    /// Properties attached to the Building_Instafinished tracking event.
    /// </summary>
    public class BuildingInstafinishedTrackingProperties : BaseTrackingProperties
    {
        private Gebaeude gebaeude;
        private int coinCost = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="BuildingInstafinishedTrackingProperties"/> class.
        /// </summary>
        /// <param name="gebaeude">Gebaeude.</param>
        public BuildingInstafinishedTrackingProperties(Gebaeude gebaeude, int coinCost)
        {
            // Only the reference is kept, and the building's id and name are read when Init runs,
            // not now.
            this.gebaeude = gebaeude;
            this.coinCost = coinCost;
        }

        /// <summary>
        /// Create a defined set of properties.
        /// </summary>
        /// <returns>The properties.</returns>
        protected override IDictionary<string, object> CreateProperties()
        {
            var dict = new Dictionary<string, object>();

            // A null gebaeude throws here. Init catches the exception, logs it and returns null,
            // so no properties are produced.
            dict.Add("Building Id", gebaeude.UniqueId);

            // Locas are not correctly loaded at start, therefore we need the default loca.
            var locaName = IoC.Get<ILoca>().GetDefaultLanguageLoca(gebaeude.Name);

            dict.Add("Building Name", locaName);

            // Taken as given, so a zero or negative cost is not rejected.
            dict.Add("Coin Cost", coinCost);

            return dict;
        }
    }
}
