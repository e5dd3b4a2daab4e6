/*
 * Serializable pairing of a player's Staerke value with its list of ability slots.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class StaerkeAttributesFussballspieler
    {
        [DataMember]
        public int Staerke { get; set; }

        [DataMember]
        public List<FaehigkeitsSlot> FeahigkeitSlots { get; set; }
    }
}
