/*
 * Request body asking for the match days of the Liga with this guid, at the given Spieltag.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class GetLigaspieltageRequest
    {
        [DataMember]
        public Guid LigaId { get; set; }

        [DataMember]
        public int Spieltag { get; set; }
    }
}
