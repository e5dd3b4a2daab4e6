/*
 * Wraps the lootbox content handed out as a goal reward.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Shared.Entities.Weltpokal
{
    [Serializable]
    [DataContract]
    public class WeltpokalZielBelohnung
    {
        [DataMember]
        public LootboxContent LootboxContent { get; set; }
    }
}
