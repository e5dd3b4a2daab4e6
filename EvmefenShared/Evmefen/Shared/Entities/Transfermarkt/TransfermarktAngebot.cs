/*
 * Holds one serializable transfer market offer: the offered player, its price as a Resource,
 * whether the player has been signed, and whether the squad limit is ignored for it.
 */
using System.Runtime.Serialization;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Extensions;

namespace Evmefen.Shared.Entities.Transfermarkt
{
    [DataContract()]
    public class TransfermarktAngebot 
    {
        [DataMember]
        public Fussballspieler Fussballspieler { get; set; }

        [DataMember]
        public Resource Price { get; set; }

        [DataMember]
        public bool Verpflichtet { get; set; }

        [DataMember]
        public bool KaderlimitIgnorieren { get; set; }
    }
}
