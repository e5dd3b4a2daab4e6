/*
 * Plain data for one player's strength breakdown, read by MyTeamUiSpielerstaerkeController: the
 * buffing players with their slots, the Taktik items with their buff value, and the malus and
 * totals. The dictionary fields have no initialiser, so they stay null until filled.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiSpielerstaerkeData
    {
        public FussballspielerCandidate CurrentCandidate;
        public Fussballspielerposition CurrentAufgestelltePosition;
        public Dictionary<FussballspielerCandidate, List<FaehigkeitsslotWrapper>> SelfBuffsOfCurrentCandidate;
        public Dictionary<FussballspielerCandidate, List<FaehigkeitsslotWrapper>> FussballspielerBuffingCurrentCandidate;
        public Dictionary<TaktikItemBase, int> TaktikbuffsOnCurrentCandidate;
        public int FalschePositionMalus;
        public int BuffsStaerke;
        public int TotalStaerke;
    }
}
