/*
 * Request body to finish the training in one slot of a building at once, with the client's guess
 * of the price.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class SofortBeendenTrainingRequest
    {
        [DataMember]
        public long GebaeudeInstanceId { get; set; }

        [DataMember]
        public int SlotIndex { get; set; }

        [DataMember]
        public int ClientPaymentGuess { get; set; }
    }
}
