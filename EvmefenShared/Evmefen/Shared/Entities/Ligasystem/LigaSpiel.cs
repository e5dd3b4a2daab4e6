/*
 * Holds one league match between a home team and an away team and derives its result from the
 * number of goals on each side. SetErgebnis replaces both goal lists and recomputes LigaErgebnis,
 * which GetPunkte turns into points. A new match starts unplayed with empty goal lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.Ligasystem
{
    [Serializable]
    [DataContract]
    public class LigaSpiel
    {
        public LigaSpiel ()
        {
            ToreHeim = new List<Tor> ();
            ToreAuswaerts = new List<Tor> ();
            LigaErgebnis = LigaSpielErgebnis.Ungespielt;
        }

        [DataMember]
        public Guid Heim { get; set; }

        [DataMember]
        public Guid Auswaerts { get; set; }

        [DataMember]
        public List<Tor> ToreHeim { get; set; }

        [DataMember]
        public List<Tor> ToreAuswaerts { get; set; }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public LigaSpielErgebnis LigaErgebnis { get; set; }

        [DataMember]
        public bool NichtAntritt { get; set; }

        /// <summary>
        /// Takes the away goals first, and stores both lists as passed.
        /// </summary>
        public void SetErgebnis (List<Tor> torAuswaertes, List<Tor> torHeim)
        {
            ToreAuswaerts = torAuswaertes;
            ToreHeim = torHeim;
            LigaErgebnis = GetLigaErgebnis ();
        }

        /// <summary>
        /// Gives 3 for a win, 1 for a draw and 0 for a loss or an unplayed match.
        /// </summary>
        public int GetPunkte (bool isHeim)
        {
            if (LigaErgebnis == LigaSpielErgebnis.Unentschieden) {
                return 1;
            }

            if (((LigaErgebnis == LigaSpielErgebnis.HeimSieg) && isHeim) ||
                ((LigaErgebnis == LigaSpielErgebnis.AuswaertsSieg) && !isHeim)) {
                return 3;
            }

            return 0;
        }

        public bool IsHeim (Guid team)
        {
            return Heim == team;
        }

        /// <summary>
        /// Records a home forfeit as 0:3. The three empty Tor entries on the away side make it an
        /// away win worth 3 points.
        /// </summary>
        public void SetNichtAntretenHeim ()
        {
            var ergebnisAuswaerts = new List<Tor> ()
            {
                new Tor (),
                new Tor (),
                new Tor ()
            };
            var ergebnisHeim = new List<Tor> ();

            SetErgebnis (ergebnisAuswaerts, ergebnisHeim);
            NichtAntritt = true;
        }

        /// <summary>
        /// Only goal counts matter, not the Tor contents: 2 to 2 is a draw and 2 to 1 is a home
        /// win.
        /// </summary>
        private LigaSpielErgebnis GetLigaErgebnis ()
        {
            int heimTore = ToreHeim.Count;
            int auswaertsTore = ToreAuswaerts.Count;

            if (heimTore == auswaertsTore) {
                return LigaSpielErgebnis.Unentschieden;
            }

            if (heimTore > auswaertsTore) {
                return LigaSpielErgebnis.HeimSieg;
            }

            return LigaSpielErgebnis.AuswaertsSieg;
        }
    }
}
