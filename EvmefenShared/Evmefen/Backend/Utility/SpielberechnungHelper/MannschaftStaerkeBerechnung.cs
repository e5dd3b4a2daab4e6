using Evmefen.Shared.Entities;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Shared.Enums;

namespace Evmefen.Backend.Utility.SpielberechnungHelper
{
    public static class MannschaftStaerkeBerechnung
    {
        /// <summary>
        /// Returns the strength of the home team of the match: the sum of the Spielerstaerke of its aufgestellte fussballspieler.
        /// </summary>
        public static int CalculateMannschaftStaerke(DataPackage dataPackage, Spielbericht bericht)
        {
            // Positions whose player id is not in HeimTeam are left out. If a position repeats,
            // the indexer keeps the last player instead of throwing.
            var mannschaftsStaerke = new Dictionary<Fussballspielerposition, int>();
            foreach (var aufstellung in bericht.HeimMatchplan.Aufstellung)
            {
                var spieler = bericht.HeimTeam.FirstOrDefault(x => x.Id == aufstellung.Value);
                if (spieler != null)
                {
                    mannschaftsStaerke[aufstellung.Key] = spieler.Spielerstaerke;
                }
            }

            return new SpielberechnungStaerkeModel(mannschaftsStaerke).Gesammt;
        }
    }
}
