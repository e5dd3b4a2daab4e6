/*
 * Answer to buying a football player: whether the purchase succeeded, and the Fussballspieler
 * object the answer carries.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class KaufeFussballspielerResponse
    {
        [DataMember]
        public bool KaufeSuccessful { get; set; }

        [DataMember]
        public Fussballspieler Fussballspieler { get; set; }
    }
}
