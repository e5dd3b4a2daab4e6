/*
 * Describes a player avatar as integer values for build, head, facial features, beard and hair,
 * plus several colour values and an ethnicity enum, all serialized as data members.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class FussballspielerAvatar
    {
        /// <summary>
        /// Every appearance field is a plain int with no range check in this class, so each one
        /// defaults to 0 until it is set.
        /// </summary>
        [DataMember]
        public int Statur { get; set; }

        [DataMember]
        public int Kopf { get; set; }

        [DataMember]
        public int Ohren { get; set; }

        [DataMember]
        public int Nase { get; set; }

        [DataMember]
        public int Mund { get; set; }

        [DataMember]
        public int Augen { get; set; }

        [DataMember]
        public int Brauen { get; set; }

        [DataMember]
        public int Bart { get; set; }

        [DataMember]
        public int Haare { get; set; }

        [DataMember]
        public int HaareHinten { get; set; }

        [DataMember]
        public int Hautfarbe { get; set; }

        [DataMember]
        public int Augenfarbe { get; set; }

        [DataMember]
        public int Haarfarbe { get; set; }

        [DataMember]
        public int HaarFx1farbe { get; set; }

        [DataMember]
        public int HaarFx2farbe { get; set; }

        [DataMember]
        public int Lippenfarbe { get; set; }

        [DataMember]
        public int Trikotfarbe { get; set; }

        [DataMember]
        public Ethnie Ethnie { get; set; }
    }
}
