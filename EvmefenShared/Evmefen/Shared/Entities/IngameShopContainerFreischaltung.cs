/*
 * Data contract linking a category id to a container id, both plain integers.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class IngameShopContainerFreischaltung
    {
        [DataMember] public int KategorieId { get; set; }
        [DataMember] public int ContainerId { get; set; }
    }
}
