/*
 * Extends `Gegenspieler` with the matchmaking position the opponent was drawn from: a Stufe id and
 * a bucket index within that Stufe.
 */
using System;
using System.Runtime.Serialization;
namespace Evmefen.Shared.Entities.Weltpokal.Matchmaking
{
    [Serializable]
    [DataContract]
    public class WeltpokalGegenspieler : Gegenspieler
    {
        [DataMember]
        public int BucketIndex { get; set; }

        [DataMember]
        public int StufeId { get; set; }
    }
}
