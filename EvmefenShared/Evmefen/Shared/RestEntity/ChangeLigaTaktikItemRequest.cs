/*
 * Request body putting a tactic item, by id, into the slot at SlotIndex, an offensive slot when
 * IsOffensiv is set, for one Liga Spieltag.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class ChangeLigaTaktikItemRequest
    {
        [DataMember]
        public bool IsOffensiv { get; set; }

        [DataMember]
        public int SlotIndex { get; set; }

        [DataMember]
        public long TaktikItem { get; set; }

        [DataMember]
        public int Spieltag { get; set; }
    }
}
