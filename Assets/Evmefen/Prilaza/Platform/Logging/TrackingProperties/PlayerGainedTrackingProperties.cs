/*
 * Extends the shared player entries with how the player was gained and, for scouting only, which
 * slot was used. The base dictionary is built first, and these keys are appended to it.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class PlayerGainedTrackingProperties : PlayerTrackingProperties
    {
        private readonly PlayerGainedType playerGainedType;
        /// <summary>
        /// The slot is zero-based, and -1 remains when the three-argument constructor is used.
        /// </summary>
        private readonly int scoutingSlotNumber = -1;

        public PlayerGainedTrackingProperties(FussballspielerCandidate candidate, PlayerGainedType playerGainedType, Resource resource) : base(candidate, resource)
        {
            this.playerGainedType = playerGainedType;
        }

        /// <summary>
        /// Chains to the other constructor, then overwrites the slot.
        /// </summary>
        public PlayerGainedTrackingProperties(FussballspielerCandidate candidate, PlayerGainedType playerGainedType, Resource resource, int slot) : this(candidate, playerGainedType, resource)
        {
            this.scoutingSlotNumber = slot;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = base.CreateProperties();

            properties.Add("Player Gained Type", playerGainedType);

            if(playerGainedType == PlayerGainedType.Scouting)
            {
                // The slot is logged one-based, so slot 0 shows as 1, while the default of -1
                // shows as 0.
                properties.Add("ScoutingSlotNumber", scoutingSlotNumber+1);
            }

            return properties;
        }
    }
}
