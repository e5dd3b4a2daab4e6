/*
 * Request body to upgrade one ability, named by id, of the football player with the given guid.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class FaehigkeitAufwertenRequest
    {
        [DataMember]
        public Guid FussballspielerId { get; set; }

        [DataMember]
        public long FaehigkeitId { get; set; }
    }
}
