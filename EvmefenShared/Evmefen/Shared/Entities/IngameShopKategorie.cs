/*
 * Shop category definition with an id, a name, five Preis amounts, a Start/Ende window and the
 * containers it groups.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class IngameShopKategorie
    {
        public IngameShopKategorie()
        {
            // As in IngameShopContainer, a new category holds no containers and its window runs
            // from DateTime.MinValue to DateTime.MaxValue, so it stays unbounded until dates are
            // set.
            Container = new List<IngameShopContainer>();

            Start = DateTime.MinValue;
            Ende = DateTime.MaxValue;
        }

        [DataMember] public int Id { get; set; }

        [DataMember] public string Name { get; set; }

        [DataMember] public int PreisPrilazaCoin { get; set; }

        [DataMember] public int PreisEuro { get; set; }

        [DataMember] public int PreisKraftKnowHow { get; set; }

        [DataMember] public int PreisTechnikKnowHow { get; set; }

        [DataMember] public int PreisPsychologieKnowHow { get; set; }

        [DataMember] public DateTime Start { get; set; }

        [DataMember] public DateTime Ende { get; set; }

        [DataMember] public List<IngameShopContainer> Container { get; set; }
    }
}
