/*
 * Holds the price of one purchasable extra game.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Weltpokal
{
    [Serializable]
    [DataContract]
    public class WeltpokalZusatzspiel
    {
        [DataMember]
        public Resource Kosten { get; set; }
    }
}
