/*
 * Holds one league: its teams, its matchdays of matches and its start time. GetLigaTabelle
 * rebuilds the standings on every call from the stored match results. SetErgebnis,
 * SpieltageAuswerten and the lookup methods address matches by matchday index into Spieltage.
 * SpieltageAuswerten closes matchdays by turning unplayed matches into home forfeits through
 * LigaSpiel.SetNichtAntretenHeim.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.Ligasystem
{
    [Serializable]
    [DataContract]
    public class Liga
    {
        public Liga ()
        {
            Spieltage = new List<LigaSpieltag> ();
            Teams = new List<LigaTeam> ();
        }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public List<LigaSpieltag> Spieltage { get; set; }

        [DataMember]
        public List<LigaTeam> Teams { get; set; }

        [DataMember]
        public DateTime LigaStart { get; set; }

        /// <summary>
        /// Computed as 2 * (teams - 1), so 18 teams give 34 matchdays.
        /// </summary>
        public int AnzahlSpieltage
        {
            get { return Teams.Count*2 - 2; }
        }

        public IEnumerable<LigaTabelleEntry> GetLigaTabelle ()
        {
            // ToDictionary throws on duplicate TeamIds, and a match whose Heim or Auswaerts is not
            // in Teams throws KeyNotFoundException. Unplayed matches have no goals, so they add no
            // points and no goal difference.
            Dictionary<Guid, LigaTabelleEntry> standings = Teams.ToDictionary (x => x.TeamId, y => new LigaTabelleEntry { TeamId = y.TeamId, LigaLevel = y.LigaLevel });

            foreach (var spieltag in Spieltage) {
                foreach (var spiel in spieltag.Spiele) {
                    AddSpielausgang (spiel, standings[spiel.Heim], standings[spiel.Auswaerts]);

                    standings[spiel.Heim].Differenz += spiel.ToreHeim.Count - spiel.ToreAuswaerts.Count;
                    standings[spiel.Heim].GeschosseneTore += spiel.ToreHeim.Count;
                    standings[spiel.Auswaerts].Differenz += spiel.ToreAuswaerts.Count - spiel.ToreHeim.Count;
                    standings[spiel.Auswaerts].GeschosseneTore += spiel.ToreAuswaerts.Count;
                }
            }

            // Sorted by points, then goal difference, then goals scored. The sort runs only when
            // the result is enumerated, but the totals are already computed by then.
            var ret =
                standings.OrderByDescending (x => x.Value.Punkte)
                    .ThenByDescending (x => x.Value.Differenz)
                    .ThenByDescending (x => x.Value.GeschosseneTore)
                    .Select (x => x.Value);
            return ret;
        }

        public void GenerateSpieltage (LigaPlan plan)
        {
            Spieltage = plan.GenerateSpieltage (Teams);
        }

        public bool SetErgebnis (int spieltag, Guid spielId, List<Tor> heimTore, List<Tor> auswaertsTore)
        {
            LigaSpiel spiel = GetLigaSpiel (spieltag, spielId);
            if (spiel == null) {
                return false;
            }

            // LigaSpiel.SetErgebnis takes the away goals first, hence this argument order.
            spiel.SetErgebnis (auswaertsTore, heimTore);
            return true;
        }

        /// <summary>
        /// Walks from index bisSpieltag down to 0 and stops at the first matchday that is already
        /// evaluated, treating all earlier ones as done. bisSpieltag must be a valid index into
        /// Spieltage. On each matchday it walks, unplayed matches become home forfeits when
        /// bisSpieltag is 0 or the matchday's Tag is at most bisSpieltag. The matchday is marked
        /// evaluated in either case.
        /// </summary>
        public void SpieltageAuswerten (int bisSpieltag)
        {
            for (int i = bisSpieltag; i >= 0; i--) {
                LigaSpieltag spieltag = Spieltage[i];
                if (spieltag.IsAusgewertet) {
                    break;
                }

                if (bisSpieltag == 0 || spieltag.Tag <= bisSpieltag) {
                    VerliereHeimSpiele (spieltag);
                }

                spieltag.IsAusgewertet = true;
            }
        }

        /// <summary>
        /// Returns the match in which heimId plays at home, but only while its matchday is not
        /// evaluated and the match is still unplayed. Otherwise it returns null.
        /// </summary>
        public LigaSpiel GetLigaspielIfValidToStart (int spieltag, Guid heimId)
        {
            if ((spieltag >= Spieltage.Count) || (spieltag < 0)) {
                return null;
            }

            if (Spieltage[spieltag].IsAusgewertet) {
                return null;
            }

            LigaSpiel spiel = Spieltage[spieltag].Spiele.FirstOrDefault (x => x.Heim == heimId);
            if ((spiel == null) || (spiel.LigaErgebnis != LigaSpielErgebnis.Ungespielt)) {
                return null;
            }

            return spiel;
        }

        public LigaSpiel GetLigaSpiel (int spieltag, Guid ligaSpielId)
        {
            if ((spieltag >= Spieltage.Count) || (spieltag < 0)) {
                return null;
            }

            return Spieltage[spieltag].Spiele.FirstOrDefault (x => x.Id == ligaSpielId);
        }

        /// <summary>
        /// Returns matchdays fromSpieltag through toSpieltag inclusive, with toSpieltag cut to the
        /// last index. For example, 2 to 100 with 34 matchdays yields indexes 2 to 33. An invalid
        /// range yields an empty list.
        /// </summary>
        public List<LigaSpieltag> GetLigaSpiele (int fromSpieltag, int toSpieltag)
        {
            var ligaSpiele = new List<LigaSpieltag> ();
            toSpieltag = Math.Min (toSpieltag, Spieltage.Count - 1);
            if ((fromSpieltag >= Spieltage.Count) || (fromSpieltag < 0) || (toSpieltag < 0) || (toSpieltag < fromSpieltag)) {
                return ligaSpiele;
            }

            for (int spieltag = fromSpieltag; spieltag <= toSpieltag; spieltag++) {
                ligaSpiele.Add (Spieltage[spieltag]);
            }

            return ligaSpiele;
        }

        private static void AddSpielausgang (LigaSpiel ligaSpiel, LigaTabelleEntry ligaTabelleEntryHeim,
            LigaTabelleEntry ligaTabellenEntryAuswaerts)
        {
            // An unplayed match matches no case, so win, draw and loss counts stay unchanged, and
            // GetPunkte gives both sides 0.
            switch (ligaSpiel.LigaErgebnis) {
            case LigaSpielErgebnis.Unentschieden:
                ligaTabelleEntryHeim.AnzahlUnentschieden++;
                ligaTabellenEntryAuswaerts.AnzahlUnentschieden++;
                break;
            case LigaSpielErgebnis.HeimSieg:
                ligaTabelleEntryHeim.AnzahlSiege++;
                ligaTabellenEntryAuswaerts.AnzahlNiederlagen++;
                break;
            case LigaSpielErgebnis.AuswaertsSieg:
                ligaTabelleEntryHeim.AnzahlNiederlagen++;
                ligaTabellenEntryAuswaerts.AnzahlSiege++;
                break;
            }

            ligaTabelleEntryHeim.Punkte += ligaSpiel.GetPunkte (true);
            ligaTabellenEntryAuswaerts.Punkte += ligaSpiel.GetPunkte (false);
        }

        private void VerliereHeimSpiele (LigaSpieltag spielTag)
        {
            for (int i = 0; i < spielTag.Spiele.Count; i++) {
                LigaSpiel spiel = spielTag.Spiele[i];
                // Matches that already have a result keep it.
                if (spiel.LigaErgebnis != LigaSpielErgebnis.Ungespielt) {
                    continue;
                }

                spiel.SetNichtAntretenHeim ();
            }
        }
    }
}
