/*
 * Request body to finish a building's construction at once, with the price the client expects to
 * pay.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class SofortBeendenBaustelleRequest
    {
        [DataMember]
        public long GebaeudeInstanceId { get; set; }

        [DataMember]
        public int ClientPaymentGuess { get; set; }
    }
}
