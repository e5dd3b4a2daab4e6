/*
 * Result of a training: whether it is valid, and the lootbox contents, currencies and items, it
 * gives.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class TrainingReward
    {
        [DataMember]
        public bool IsValid { get; set; }

        [DataMember]
        public List<LootboxContent> Content { get; set; }
    }
}
