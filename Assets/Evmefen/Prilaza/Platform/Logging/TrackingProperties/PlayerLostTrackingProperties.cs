/*
 * Appends the reason a player was lost to the shared player entries, which the base class builds
 * first.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class PlayerLostTrackingProperties : PlayerTrackingProperties
    {
        private readonly PlayerLostType playerLostType;

        public PlayerLostTrackingProperties(FussballspielerCandidate candidate, PlayerLostType playerLostType, Resource resource) : base(candidate,resource)
        {
             this.playerLostType = playerLostType;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = base.CreateProperties();

            // The enum value is stored as it is, not converted to text.
            properties.Add("Player Lost Type", playerLostType);

            return properties;
         }
    }
}
