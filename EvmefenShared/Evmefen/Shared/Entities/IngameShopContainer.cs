/*
 * Shop container definition sent as a data contract: display texts, a store id, five Preis amounts
 * with five parallel Erhalt amounts, a Start/Ende window, purchase limit, minimum level, badge and
 * the item entries it holds. The constructor supplies an empty item list and the widest possible
 * date window. UniqueId derives a key from Name on every read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class IngameShopContainer
    {
        public IngameShopContainer()
        {
            Items = new List<StartressourcenItemEntry>();

            // MinValue to MaxValue means a container without configured dates covers every
            // DateTime; a deserialized instance takes its dates from the payload, since data
            // contract deserialization does not run this constructor.
            Start = DateTime.MinValue;
            Ende = DateTime.MaxValue;
        }

        [DataMember] public int Id { get; set; }
        [DataMember] public string Icon { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Kurzbeschreibung { get; set; }
        [DataMember] public string Beschreibung { get; set; }
        [DataMember] public string Flufftext { get; set; }
        [DataMember] public string StoreId { get; set; }
        [DataMember] public string RequirementsCostsText { get; set; }
        [DataMember] public int PreisPrilazaCoin { get; set; }
        [DataMember] public int PreisEuro { get; set; }
        [DataMember] public int PreisKraftKnowHow { get; set; }
        [DataMember] public int PreisTechnikKnowHow { get; set; }
        [DataMember] public int PreisPsychologieKnowHow { get; set; }
        [DataMember] public int ErhaltPrilazaCoin { get; set; }
        [DataMember] public int ErhaltEuro { get; set; }
        [DataMember] public int ErhaltKraftKnowHow { get; set; }
        [DataMember] public int ErhaltTechnikKnowHow { get; set; }
        [DataMember] public int ErhaltPsychologieKnowHow { get; set; }
        [DataMember] public DateTime Start { get; set; }
        [DataMember] public DateTime Ende { get; set; }

        [DataMember] public int KaufLimit { get; set; }

        [DataMember] public int MindestLevel { get; set; }

        [DataMember] public bool SpecialOffer { get; set; }

        [DataMember] public List<StartressourcenItemEntry> Items { get; set; }

        [DataMember] public IngameShopContainerBadge Badge { get; set; }


        /// <summary>
        /// Not a DataMember, so it is never serialized. Containers that share a Name share this
        /// key, and a null Name yields only the prefix.
        /// </summary>
        public string UniqueId
        {
            get { return "IngameShopContainer_" + Name; }
        }

        /// <summary>
        /// Takes no argument and returns an empty string for every instance.
        /// </summary>
        public string HasError()
        {
            return string.Empty;
        }
    }
}
