/*
 * Carries the result of MakeFussballspielerOlder: the earliest next birthday and the players who
 * reached career end. Team starts empty, and that method does not fill it.
 */
using System;
using System.Collections.Generic;
namespace Evmefen.Shared.Entities.Spieleralterung
{
    public class FussballspielerOlderResult
    {
        public FussballspielerOlderResult()
        {
            KarriereEndeSpieler = new List<Fussballspieler>();
            Team = new List<Fussballspieler>();
        }

        public DateTime EarliestBirthday { get; set; }
        public List<Fussballspieler> KarriereEndeSpieler { get; set; }
        public List<Fussballspieler> Team { get; set; }
    }
}
