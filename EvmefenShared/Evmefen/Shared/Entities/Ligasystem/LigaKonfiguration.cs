/*
 * Holds the tunable league settings and derives the schedule from them. Matchdays are released in
 * groups, and each group follows the same timeline, offset from the league start: release, then
 * the deadline for setting the away game, then kickoff, then the end of the play window. The
 * ZeitBis methods build this timeline as a chain, each adding one duration to the previous step.
 * GetAbgeschlosseneSpieltagGruppe and CanSpielStarten read the timeline back against a clock, and
 * HasError returns the first settings error or an empty string.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Extensions;

namespace Evmefen.Shared.Entities.Ligasystem
{
    [Serializable]
    [DataContract]
    public class LigaKonfiguration : IErrorHandling
    {
        [DataMember]
        public EntityTimeSpan AuswaertsspielVorbereitungDauer { get; set; }
        [DataMember]
        public EntityTimeSpan SyncSpielfreigabeDauer { get; set; }
        [DataMember]
        public EntityTimeSpan SpielverfuegbarkeitDauer { get; set; }
        [DataMember]
        public EntityTimeSpan SpieltagGruppeFreischaltungDauer { get; set; }
        [DataMember]
        public int AnzahlFreischaltungNeueSpieleProSpieltagGruppe { get; set; }
        [DataMember]
        public int AnzahlTeamsProLiga { get; set; }
        [DataMember]
        public EntityTimeSpan LigaStartUtc { get; set; }
        [DataMember]
        public int LigaFreischaltungClublevel { get; set; }
        [DataMember]
        public EntityTimeSpan UserverteilungIntervall { get; set; }
        [DataMember]
        public int AnzahlAufsteigerTeams { get; set; }
        [DataMember]
        public int AnzahlAbsteigerTeams { get; set; }
        [DataMember]
        public int MinimumLigaLevel { get; set; }
        [DataMember]
        public int FrischeKostenProSpiel { get; set; }
        [DataMember]
        public int XpErhaltProSpiel { get; set; }
        [DataMember]
        public int CashErhaltProSpiel { get; set; }
        [DataMember]
        public EntityTimeSpan ClientUpdateLiga { get; set; }
        [DataMember]
        public EntityTimeSpan ClientUpdateLigaFirstTime { get; set; }
        [DataMember]
        public bool StartLigaInstantOnlyDebug { get; set; }

        [DataMember]
        public LigaBelohnungKonfiguration BelohnungKonfiguration { get; set; }

        /// <summary>
        /// Uses the same formula as Liga.AnzahlSpieltage, 2 * (teams - 1).
        /// </summary>
        public int AnzahlSpieltage
        {
            get { return AnzahlTeamsProLiga*2 - 2; }
        }

        /// <summary>
        /// Rounded up so that a partial last group still counts: 34 matchdays at 4 per group give
        /// ceil(8.5) = 9 groups.
        /// </summary>
        public int AnzahlSpieltagGruppen
        {
            get { return (int) (Math.Ceiling ((double)AnzahlSpieltage / (double)AnzahlFreischaltungNeueSpieleProSpieltagGruppe)); }
        }

        /// <summary>
        /// The first zero-based table index that is relegated. With 18 teams and 3 relegated this
        /// is 15, so indexes 15, 16 and 17 go down.
        /// </summary>
        public int AbsteigerIndex
        {
            get { return AnzahlTeamsProLiga - AnzahlAbsteigerTeams; }
        }

        /// <summary>
        /// Fills every time span with an empty EntityTimeSpan, so the derived times and the null
        /// checks in HasError work on a fresh object. Defaults are 2 promoted teams and a minimum
        /// league level of 1.
        /// </summary>
        public LigaKonfiguration ()
        {
            AuswaertsspielVorbereitungDauer = new EntityTimeSpan ();
            SyncSpielfreigabeDauer = new EntityTimeSpan ();
            SpielverfuegbarkeitDauer = new EntityTimeSpan ();
            UserverteilungIntervall = new EntityTimeSpan ();
            SpieltagGruppeFreischaltungDauer = new EntityTimeSpan ();
            ClientUpdateLiga = new EntityTimeSpan ();
            ClientUpdateLigaFirstTime = new EntityTimeSpan ();
            LigaStartUtc = new EntityTimeSpan ();
            BelohnungKonfiguration = new LigaBelohnungKonfiguration ();

            AnzahlAufsteigerTeams = 2;
            MinimumLigaLevel = 1;
        }

        /// <summary>
        /// Gives the zero-based group of a zero-based matchday. With 4 per group, matchday 5 is in
        /// group 1.
        /// </summary>
        public int GetSpieltagGruppe (int spieltag)
        {
            return (int) Math.Floor (spieltag/(double) AnzahlFreischaltungNeueSpieleProSpieltagGruppe);
        }

        /// <summary>
        /// Time from the league start until a group is released. The examples below use release
        /// 24h, preparation 2h, sync 1h and availability 6h, so group 2 is released at 48h.
        /// </summary>
        public TimeSpan ZeitBisSpieltagGruppe (int spieltagGruppe)
        {
            return TimeSpan.FromTicks (SpieltagGruppeFreischaltungDauer.ToTimeSpan ().Ticks * spieltagGruppe);
        }

        /// <summary>
        /// For group 2 in the example: 48h + 2h = 50h.
        /// </summary>
        public TimeSpan ZeitBisAuswaertsspielSetzenAbgelaufen (int spieltagGruppe)
        {
            return ZeitBisSpieltagGruppe (spieltagGruppe).Add (AuswaertsspielVorbereitungDauer.ToTimeSpan ());
        }

        /// <summary>
        /// For group 2 in the example: 50h + 1h = 51h.
        /// </summary>
        public TimeSpan ZeitBisHeimspielAnpfeifen (int spieltagGruppe)
        {
            return ZeitBisAuswaertsspielSetzenAbgelaufen (spieltagGruppe).Add (SyncSpielfreigabeDauer.ToTimeSpan ());
        }

        /// <summary>
        /// For group 2 in the example: 51h + 6h = 57h, after which its matches can no longer start.
        /// </summary>
        public TimeSpan ZeitBisHeimspielAbgelaufen (int spieltagGruppe)
        {
            return ZeitBisHeimspielAnpfeifen (spieltagGruppe).Add (SpielverfuegbarkeitDauer.ToTimeSpan ());
        }

        /// <summary>
        /// The end of the last group's play window.
        /// </summary>
        public TimeSpan ZeitBisLigaEnde ()
        {
            return ZeitBisHeimspielAbgelaufen (AnzahlSpieltagGruppen - 1);
        }

        /// <summary>
        /// Returns the latest group whose play window has closed. Subtracting preparation, sync and
        /// availability lines the division up with the end of each window. Example: 40h elapsed
        /// gives floor((40 - 9) / 24) = 1, since group 1 closed at 33h and group 2 closes at 57h.
        /// Before group 0 closes the result is negative, and it is capped at the last group.
        /// </summary>
        public int GetAbgeschlosseneSpieltagGruppe (TimeSpan elapsedTime)
        {
            TimeSpan initWaitingTime = AuswaertsspielVorbereitungDauer.ToTimeSpan ().Add (
                SyncSpielfreigabeDauer.ToTimeSpan ().Add (SpielverfuegbarkeitDauer.ToTimeSpan ()));
            TimeSpan spieltagGruppeFreischaltung = SpieltagGruppeFreischaltungDauer.ToTimeSpan ();
            var floor = Math.Floor ((elapsedTime.Ticks - initWaitingTime.Ticks)/
                                    (double) spieltagGruppeFreischaltung.Ticks);

            return (int) Math.Min (floor, AnzahlSpieltagGruppen - 1);
        }

        /// <summary>
        /// Time left from now until the league that started at ligaStart ends; negative once it has
        /// ended.
        /// </summary>
        public TimeSpan ZeitBisLigaEnde (DateTime ligaStart)
        {
            var lastSpieltagTime = ZeitBisLigaEnde ();
            return ligaStart.Add (lastSpieltagTime) - DateTime.UtcNow;
        }

        /// <summary>
        /// A change is refused only when it lowers the level below MinimumLigaLevel, and the level
        /// then stays unchanged rather than being clamped. With minimum 1, 3 + (-5) returns 3 and 1
        /// + (-1) returns 1. Raising the level is never limited.
        /// </summary>
        public int AddLigaLevel (int currentLigaLevel, int addLigalevel)
        {
            int newLigaLevel = currentLigaLevel + addLigalevel;
            if (MinimumLigaLevel > newLigaLevel && addLigalevel < 0) {
                return currentLigaLevel;
            }
            else {
                return newLigaLevel;
            }
        }

        public DateTime NextLigaStart (TimeSpan ligaStartUtc)
        {
            return NextLigaStart (DateTime.UtcNow, ligaStartUtc);
       }

        /// <summary>
        /// Returns the next time of day ligaStartUtc strictly after utcNow. With a start of 12:00,
        /// a call at 14:00 gives 12:00 the next day, and so does a call at exactly 12:00. The debug
        /// flag skips the wait and starts at utcNow.
        /// </summary>
        public DateTime NextLigaStart(DateTime utcNow, TimeSpan ligaStartUtc)
        {
            if (StartLigaInstantOnlyDebug) {
              return utcNow;
            }

            DateTime ligaStart = utcNow.Date + ligaStartUtc;
            if (ligaStart <= utcNow) {
                ligaStart = ligaStart.AddDays (1);
            }

            return ligaStart;
        }

        /// <summary>
        /// Clamps the group into the valid range, then returns the zero-based index of its last
        /// matchday. With 4 per group, group 1 gives 4 * 2 - 1 = 7.
        /// </summary>
        public int GetLastSpieltagInSpieltagGruppe (int spieltagGruppe)
        {
            spieltagGruppe = Math.Max (spieltagGruppe, 0);
            spieltagGruppe = Math.Min (spieltagGruppe, AnzahlSpieltagGruppen - 1);

            return AnzahlFreischaltungNeueSpieleProSpieltagGruppe*(spieltagGruppe + 1) - 1;
        }

        /// <summary>
        /// True only inside the play window of the matchday's group: strictly after kickoff, up to
        /// and including its end. In the example, a group-2 matchday can start from just after 51h
        /// until 57h after ligaStart.
        /// </summary>
        public bool CanSpielStarten (int spieltag, DateTime ligaStart, DateTime now)
        {
            if ((spieltag > AnzahlSpieltage) || (spieltag < 0)) {
                return false;
            }

            var spieltagGruppe = GetSpieltagGruppe (spieltag);
            var anpfiff = ligaStart + ZeitBisHeimspielAnpfeifen (spieltagGruppe);
            var spielzeitEnde = ligaStart + ZeitBisHeimspielAbgelaufen (spieltagGruppe);

            return (anpfiff < now) && (spielzeitEnde >= now);
        }

        /// <summary>
        /// Promotion is checked first, so a place that falls in both ranges counts as promotion.
        /// With 2 promoted, indexes 0 and 1 go up.
        /// </summary>
        public LigaAbschlussTyp GetLigaAbschlussTyp (int ligaPlatzIndex)
        {
            if (AnzahlAufsteigerTeams > ligaPlatzIndex) {
                return LigaAbschlussTyp.Aufstieg;
            }
            else if (AbsteigerIndex <= ligaPlatzIndex) {
                return LigaAbschlussTyp.Abstieg;
            }

            return LigaAbschlussTyp.Klassenerhalt;
        }

        /// <summary>
        /// Runs the checks in order and returns the text of the first one that fails. The team
        /// count must be positive and even, and the reward configuration is checked last.
        /// </summary>
        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            if (LigaStartUtc == null) {
                return NotNullError ("LigaStartUtc");
            }

            if (SyncSpielfreigabeDauer == null)
            {
                return NotNullError("SyncSpielfreigabeDauer");
            }

            if (AuswaertsspielVorbereitungDauer == null)
            {
                return NotNullError("AuswaertsspielVorbereitungDauer");
            }

            if (SpielverfuegbarkeitDauer == null)
            {
                return NotNullError("SpielverfuegbarkeitDauer");
            }

            if (SpieltagGruppeFreischaltungDauer == null)
            {
                return NotNullError("SpieltagfreischaltungDauer");
            }

            if (AnzahlTeamsProLiga <= 0) {
                return "LigaKonfiguration - Es darf nicht 0 oder weniger Teams in der Liga sein.";
            }

            if ((AnzahlTeamsProLiga%2) != 0) {
                return "LigaKonfiguration - Anzahl der Teams muss durch 2 Teilbar sein.";
            }

            if (MinimumLigaLevel < 1) {
                return "LigaKonfiguration - LigaLevel darf nicht weniger als 1 sein.";
            }

            if (AnzahlAbsteigerTeams >= AnzahlTeamsProLiga) {
                return "LigaKonfiguration - Es dürfen nicht mehr oder so viele Absteigen wie teilnehmer in der Liga.";
            }

            if (ClientUpdateLiga.ToTimeSpan().TotalSeconds <= 0)
            {
                return "LigaKonfiguration - ClientUpdateLiga muss größer sein als 0.";
            }

            if (UserverteilungIntervall.ToTimeSpan().TotalSeconds <= 0)
            {
                return "LigaKonfiguration - UserverteilungIntervall muss größer sein als 0.";
            }

            if (LigaStartUtc.ToTimeSpan().TotalHours > 24)
            {
                return "LigaKonfiguration - LigaStartUtc darf nicht 24 Stunden überschreiten.";
            }

            if (BelohnungKonfiguration == null) {
                return "Ligakonfiguration - Belohnungskonfiguration fehlt.";
            }

            var belohnungError = BelohnungKonfiguration.HasError(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(belohnungError)) {
                return belohnungError;
            }

            return string.Empty;

		}

        private static string NotNullError (string property)
        {
            return string.Format ("LigaKonfiguration - {0} darf nicht null sein.", property);
    }

        /// <summary>
        /// Maps a league outcome to its reward type; any other value gives BelohnungsTyp.None.
        /// </summary>
        public BelohnungsTyp GetLigaBelohnung (LigaAbschlussTyp ligaAbschluss)
        {
            switch (ligaAbschluss) {
            case LigaAbschlussTyp.Aufstieg:
                return BelohnungsTyp.LigaAufstieg;
            case LigaAbschlussTyp.Klassenerhalt:
                return BelohnungsTyp.LigaKlassenerhalt;
            case LigaAbschlussTyp.Abstieg:
                return BelohnungsTyp.LigaAbstieg;
            default:
                return BelohnungsTyp.None;
            }
        }
    }
}
