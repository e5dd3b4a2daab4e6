/*
 * Describes the unlock condition of one tactic slot, which is either a minimum club level or a
 * building stage. The two IsSlotFree overloads each answer only for their own condition kind.
 * HasError checks a building condition against the known buildings.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class TaktikSlot : IErrorHandling
    {
        [DataMember]
        public TaktikSlotVorbedinung VorbedinungTyp { get; set; }

        [DataMember]
        public int VorbedinungClublevel { get; set; }

        [DataMember]
        public GebaeudeStufe VorbedinungGebaeude { get; set; }

        /// <summary>
        /// True only for a Gebaeude condition when the given instance is finished, not a Baustelle,
        /// has the same UniqueId and has reached the required stage. For example, a required Stufe
        /// of 2 is met by stage 2 or 3.
        /// </summary>
        public bool IsSlotFree(GebaeudeInstance gebaeudeInstance)
        {
            if (VorbedinungTyp != TaktikSlotVorbedinung.Gebaeude)
                return false;

            if (gebaeudeInstance == null)
                return false;

            if (gebaeudeInstance.IsBaustelle)
                return false;

            if (VorbedinungGebaeude == null)
                return false;

            if (!VorbedinungGebaeude.UniqueId.Equals(gebaeudeInstance.UniqueId))
                return false;

            return VorbedinungGebaeude.Stufe <= gebaeudeInstance.GebaeudeStufe;
        }

        /// <summary>
        /// True only for a Clublevel condition. The comparison is inclusive, so level 5 satisfies a
        /// requirement of 5.
        /// </summary>
        public bool IsSlotFree(int currentClublevel)
        {
            if (VorbedinungTyp != TaktikSlotVorbedinung.Clublevel)
                return false;

            return currentClublevel >= VorbedinungClublevel;
        }

        /// <summary>
        /// Only building conditions are validated: the stage must be set and its UniqueId must
        /// occur in AllGebaeude. Other conditions always pass with an empty string.
        /// </summary>
        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {            
            if (VorbedinungTyp == TaktikSlotVorbedinung.Gebaeude)
            {
                if (VorbedinungGebaeude == null)
                {

                    return $"Taktikslot must have a {nameof(GebaeudeStufe)} if its condition is for gebaeude.";
                }

                if (!datapackageErrorHandling.AllGebaeude.Any(x => x.UniqueId.Equals(VorbedinungGebaeude.UniqueId)))
                {
                    return $"Taktikslot has an gebaeude which doenst exists: {VorbedinungGebaeude.UniqueId}";
                }
            }


            return string.Empty;
        }
    }
}
