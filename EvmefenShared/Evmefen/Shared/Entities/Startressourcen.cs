/*
 * Starting resources for a new player: item entries, five resource amounts, starting buildings and
 * a starting Spielsystem id. HasError walks StartGebaeude in order and returns the first problem
 * it finds, with GetDefaultErrorStartGebaeude as the prefix, or an empty string if none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class Startressourcen : IErrorHandling
    {
        public Startressourcen()
        {
            StartressourcenItemEntries = new List<StartressourcenItemEntry>();
            StartGebaeude = new List<StartGebaeude>();

            StartWithSpielsystemId = 0;
        }

        [DataMember] public List<StartressourcenItemEntry> StartressourcenItemEntries { get; set; }

        [DataMember] public int PrilazaCoins { get; set; }

        [DataMember] public int Euro { get; set; }

        [DataMember] public int KraftKnowHow { get; set; }

        [DataMember] public int TechnickKnowHow { get; set; }

        [DataMember] public int PsychologieKnowHow { get; set; }

        [DataMember]
        public List<StartGebaeude> StartGebaeude { get; set; }

        [DataMember] public int StartWithSpielsystemId { get; set; }

        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            // Only StartGebaeude is checked. An empty list passes, and the item entries and
            // amounts are never examined.
            foreach (var s in StartGebaeude)
            {
                if (s == null)
                {
                    return GetDefaultErrorStartGebaeude() + "Kein StartGebäude darf null sein.";
                }
                else if (s.InitialGebaeudeStufe == null)
                {
                    // A null InitialGebaeudeStufe reuses the message for a null building.
                    return GetDefaultErrorStartGebaeude() + "Kein StartGebäude darf null sein.";
                }
                else if (string.IsNullOrEmpty(s.InitialGebaeudeStufe.UniqueId))
                {
                    return GetDefaultErrorStartGebaeude() + "GebäudeStufe muss immer ein BuildingUniqueId haben.";
                }
                else if (!datapackageErrorHandling.AllGebaeude.Select(x => x.UniqueId).Contains(s.InitialGebaeudeStufe.UniqueId))
                {
                    // The id must match the UniqueId of some building in
                    // datapackageErrorHandling.AllGebaeude. The id sequence is rebuilt for each
                    // entry checked.
                    return GetDefaultErrorStartGebaeude() + string.Format("Das Gebäude mit der UniqueId: {0} existiert nicht.", s.InitialGebaeudeStufe.UniqueId);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Shared prefix, so every building error starts with the same text.
        /// </summary>
        private string GetDefaultErrorStartGebaeude()
        {
            return "Es existiert ein Fehler in den StartGebäude: ";
        }
    }
}
