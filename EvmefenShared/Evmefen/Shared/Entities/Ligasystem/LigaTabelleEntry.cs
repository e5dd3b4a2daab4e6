/*
 * One row of the league table, filled in by Liga.GetLigaTabelle.
 */
using System;

namespace Evmefen.Shared.Entities.Ligasystem
{
    public class LigaTabelleEntry
    {
        public Guid TeamId { get; set; }
        public int AnzahlSiege { get; set; }
        public int AnzahlNiederlagen { get; set; }
        public int AnzahlUnentschieden { get; set; }
        public int Punkte { get; set; }
        public int GeschosseneTore { get; set; }
        public int LigaLevel { get; set; }
 
        /// <summary>
        /// Differenz is goals scored minus goals conceded, so subtracting GeschosseneTore leaves
        /// minus the goals conceded. For example, 3 scored and 5 conceded give |-2 - 3| = 5.
        /// </summary>
        public int KassierteTore
        {
            get { return Math.Abs(Differenz - GeschosseneTore); }
    }

        public int Differenz { get; set; }
    }
}
