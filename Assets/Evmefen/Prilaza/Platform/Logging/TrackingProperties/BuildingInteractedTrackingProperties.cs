using System.Collections.Generic;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    /// <summary>
    /// Properties attached to the Building_Interacted tracking event.
    /// </summary>
    public class BuildingInteractedTrackingProperties : BaseTrackingProperties
    {
        private Gebaeude gebaeude;

        /// <summary>
        /// Initializes a new instance of the <see cref="BuildingInteractedTrackingProperties"/> class.
        /// </summary>
        /// <param name="gebaeude">Gebaeude.</param>
        public BuildingInteractedTrackingProperties(Gebaeude gebaeude)
        {
            // Only the reference is kept, and the building's fields are read when Init runs, not
            // at construction.
            this.gebaeude = gebaeude;
        }

        /// <summary>
        /// Create a defined set of properties.
        /// </summary>
        /// <returns>The properties.</returns>
        protected override IDictionary<string, object> CreateProperties()
        {
            var dict = new Dictionary<string, object>();
            
            // A null gebaeude throws here. Init catches the exception, logs it and returns null.
            dict.Add("Building Id", gebaeude.UniqueId);

            // Locas are not correctly loaded at start, therefore we need the default loca.
            var locaName = IoC.Get<ILoca>().GetDefaultLanguageLoca(gebaeude.Name);

            // These keys match the Building_Instafinished properties, so renaming one here should
            // be matched there.
            dict.Add("Building Name", locaName);

            return dict;
        }
    }
}
