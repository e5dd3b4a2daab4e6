/*
 * Serializable record of a generated football player: name, avatar and generation settings, plus
 * numeric attributes such as strength, age, birthday and freshness, a talent level and ability
 * slots.
 */
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.UIEntities;
using System;
using System.Collections.Generic;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    public class FussballspielerReceipt
    {
        /// <summary>
        /// Only name, avatar and generation settings are set here; FaehigkeitsSlots starts as an
        /// empty list rather than null, and every other property keeps its default until assigned.
        /// </summary>
        public FussballspielerReceipt(NameGenerationResult name, FussballspielerAvatar avatar, FussballspielerGenerierung fussballspielerGenerierung)
        {
            Name = name;
            Avatar = avatar;
            FussballspielerGenerierung = fussballspielerGenerierung;
            FaehigkeitsSlots = new List<FaehigkeitsSlot>();
        }

        public int KarriereEndeMit { get; set; }

        public NameGenerationResult Name { get; set; }

        public FussballspielerAvatar Avatar { get; set; }

        public FussballspielerGenerierung FussballspielerGenerierung { get; set; }

        public int Spielerstaerke { get; set; }

        public int SpielerAlter { get; set; }

        public DateTime SpielerGeburtstag { get; set; }

        public int SpielerFrische { get; set; }

        public FussballspielerTalentStufe TalentStufe { get; set; }

        public List<FaehigkeitsSlot> FaehigkeitsSlots { get; set; }               
    }
}
