/*
 * Request body that puts one football player, named by guid, on a position of the line-up for the
 * Liga Spieltag given by number.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class ChangeFussballspielerLigaAufstellungRequest
    {
        [DataMember]
        public Guid Fussballspieler { get; set; }

        [DataMember]
        public Fussballspielerposition Position { get; set; }

        [DataMember]
        public int Spieltag { get; set; }
    }
}
