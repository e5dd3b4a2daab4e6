/*
 * Records a user's move from a previous Stufe id to a current one at a given time.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Weltpokal
{
    [Serializable]
    [DataContract]
    public class WeltpokalRanglistenEntryUpdate
    {
        [DataMember]
        public DateTime Timestamp { get; set; }

        [DataMember]
        public int PreviousWeltpokalStufeId { get; set; }

        [DataMember]
        public int CurrentWeltpokalStufeId { get; set; }
    }
}
