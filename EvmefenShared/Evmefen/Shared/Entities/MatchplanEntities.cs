/*
 * Resolves a Matchplan's stored ids into the actual Spielsystem and tactic item objects from a
 * DataPackage, so they can be serialized together as one set of entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.Items;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class MatchplanEntities
    {
        public MatchplanEntities()
        {
            TaktikItemOffensiv = new List<TaktikItemOffensiv>();
            TaktikItemDefensiv = new List<TaktikItemDefensiv>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so both lists exist, then replaces them with the
        /// resolved items.
        /// </summary>
        public MatchplanEntities(DataPackage dataPackage, Matchplan matchplan):this()
        {
            SetEntities(dataPackage, matchplan);
        }

        [DataMember]
        public Spielsystem Spielsystem { get; set; }

        [DataMember]
        public List<TaktikItemOffensiv> TaktikItemOffensiv { get; set; }

        [DataMember]
        public List<TaktikItemDefensiv> TaktikItemDefensiv { get; set; }

        private void SetEntities(DataPackage datapackage, Matchplan matchplan)
        {
            // FirstOrDefault leaves Spielsystem null when no system in the package has the
            // matchplan's id.
            Spielsystem = datapackage.Spielsystem.FirstOrDefault(x => x.Id == matchplan.SpielsystemId);
            TaktikItemOffensiv = new List<TaktikItemOffensiv>();
            // Ids are resolved in the order Values yields them. Ids with no matching item are
            // dropped silently, so the list can be shorter than the matchplan's.
            foreach (long taktikItemId in matchplan.TaktikItemOffensiv.Values)
            {
                TaktikItemOffensiv taktikItemOffensiv = datapackage.TaktikItemOffensiv.FirstOrDefault(x => x.Id == taktikItemId);
                if (taktikItemOffensiv != null)
                    TaktikItemOffensiv.Add(taktikItemOffensiv);
            }
                

            TaktikItemDefensiv = new List<TaktikItemDefensiv>();
            foreach (long taktikItemId in matchplan.TaktikItemDefensiv.Values)
            {
                TaktikItemDefensiv taktikItemDefensiv = datapackage.TaktikItemDefensiv.FirstOrDefault(x => x.Id == taktikItemId);
                if (taktikItemDefensiv != null)
                    TaktikItemDefensiv.Add(taktikItemDefensiv);
            }
        }
    }
}
