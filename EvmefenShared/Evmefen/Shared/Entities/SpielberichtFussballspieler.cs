/*
 * Snapshot of a football player for a match report. It is built from a Fussballspieler by copying
 * the id, names, strength, position, avatar and ability slots.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class SpielberichtFussballspieler
    {
        /// <summary>
        /// A null spieler throws on the first property access. FaehigkeitsSlots is assigned by
        /// reference, so the report and the player share one list.
        /// </summary>
        public SpielberichtFussballspieler(Fussballspieler spieler)
        {
            Id = spieler.Id;
            Vorname = spieler.Vorname;
            Nachname = spieler.Nachname;
            Spielerstaerke = spieler.Spielerstaerke;
            Position = spieler.Position;
            Avatar = spieler.Avatar;
            FaehigkeitsSlots = spieler.FaehigkeitsSlots;
        }

        /// <summary>
        /// Leaves every member at its default, so FaehigkeitsSlots is null.
        /// </summary>
        public SpielberichtFussballspieler()
        {}

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Vorname { get; set; }

        [DataMember]
        public string Nachname { get; set; }

        [DataMember]
        public int Spielerstaerke { get; set; }

        [DataMember]
        public Fussballspielerposition Position { get; set; }

        [DataMember]
        public FussballspielerAvatar Avatar { get; set; }

        [DataMember]
        public List<FaehigkeitsSlot> FaehigkeitsSlots { get; set; }
    }
}
