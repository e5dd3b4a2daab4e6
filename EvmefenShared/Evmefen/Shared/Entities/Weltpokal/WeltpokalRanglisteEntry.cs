/*
 * Pairs a Stufe id with a user count, one row of a Weltpokal ranking by Stufe.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Weltpokal
{
    [Serializable]
    [DataContract]
    public class WeltpokalRanglisteEntry
    {
        [DataMember]
        public int WeltpokalStufeId { get; set; }

        [DataMember]
        public int AnzahlUsers { get; set; }
    }
}
