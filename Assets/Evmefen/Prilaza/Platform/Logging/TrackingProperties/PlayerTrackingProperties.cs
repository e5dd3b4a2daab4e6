/*
 * Describes one football-player candidate for analytics: an optional price, general and specific
 * position, strength, rarity, age and the count of unlocked skill slots. Derived classes call this
 * method first and then append their own keys. The special-offer purchase properties reuse this
 * class with no resource.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Extensions;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class PlayerTrackingProperties : BaseTrackingProperties
    {
        private readonly FussballspielerCandidate candidate;
        private readonly Resource resource; //euro or coin

        public PlayerTrackingProperties(FussballspielerCandidate candidate, Resource resource)
        {
            this.candidate = candidate;
            this.resource = resource;
        }
        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = new Dictionary<string, object>();

            // A null resource skips both currency keys, which lets callers without a price use
            // this class.
            if(resource != null)
            {
                properties.Add("Player Currency Amount", resource.Value);
                // Only PrilazaCoins is labelled "HC"; every other resource type is labelled "SC".
                properties.Add("Player Currency Type", resource.Type == Shared.Enums.ResourceType.PrilazaCoins? "HC":"SC");
            }
            
            // The general position is the team part derived from the specific position.
            properties.Add("Player Position General", new FussballspielerLocaProvider().GetMannschaftsteilDefaultLanguage(candidate.Entity.Position.GetMannschaftsteil(), true));
            properties.Add("Player Position Specific",  new FussballspielerLocaProvider().GetFussballspielerPositionDefaultLanguage(candidate.Entity.Position));
            properties.Add("Player Level", candidate.Entity.Spielerstaerke);
            properties.Add("Player Rarity", new TalentToLocaVar(candidate.Entity.Talent).GetDefaultLanguageValue());
            properties.Add("Player Age", candidate.Age);

            properties.Add("Player Skill Count", candidate.GetUnlockedFaehigkeitsSlotCount());
   
            return properties;
        }
    }
}
