/*
 * Carries an opponent id together with the Stufe id and bucket index it belongs to, as one
 * serializable update record.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Weltpokal.Matchmaking
{
    [Serializable]
    [DataContract]
    public class WeltpokalGegenspielerEntryUpdate
    {
        [DataMember]
        public int StufeId { get; set; }

        [DataMember]
        public int BucketIndex { get; set; }

        [DataMember]
        public Guid GegenspielerId { get; set; }
    }
}
