/*
 * Match calculation settings as a data contract: a stoppage-time range and per-event extra
 * minutes, timing values, chance factors with their maxima, card and red-card settings, home
 * advantage, and per-game costs and rewards. The constructor assigns non-zero defaults to only
 * some of these, and HasError accepts any combination.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class Spielberechnung : IErrorHandling
    {
        public Spielberechnung()
        {
            // Nachspielzeit starts as a 0..0 range object, so it is non-null on a new instance.
            Nachspielzeit = new MinMaxValue();
            // Members not assigned here stay 0 on a new instance: Spielzeit,
            // VerlaengerungSpielzeit, Heimvorteil, FrischeKostenProSpiel, XpProSpiel, EuroProSpiel
            // and the three float ExtraMinuten values.
            EndspurtBegin = 75;
            ChancenfaktorMaximum = 1000;
            GlobaleFussballspielerpositionGewichtung = 10;
            SpezialaktionKeineKartenChancenfaktor = 100;
            // The card and red-card chance factors default to 100, set against maxima of 1000.
            KartenChancenfaktorMaximum = 1000;
            RoteKarteChancenfaktorMaximum = 1000;
            KartenChancefaktor = 100;
            RoteKarteChancenfaktor = 100;
            RoteKarteSperrzeit = 3;
            // The value is in milliseconds, so the default of 3000 is three seconds.
            BelohnungAbholenZeitInMs = 3000;
            NaechsterGegnerEuroProTeamstaerke = 1;
        }
        [DataMember]
        public int NaechsterGegnerEuroProTeamstaerke { get; set; }
        [DataMember]
        public int BelohnungAbholenZeitInMs { get; set; }
        /// <summary>
        /// Unlike FussballspielerGenerierung, no check here rejects a Nachspielzeit whose Min
        /// exceeds its Max.
        /// </summary>
        [DataMember]
        public MinMaxValue Nachspielzeit { get; set; }
        [DataMember]
        public float ExtraMinutenProVerletzung { get; set; }
        [DataMember]
        public float ExtraMinutenProKarte { get; set; }
        [DataMember]
        public float ExtraMinutenProStandardsituation { get; set; }
        [DataMember]
        public int EndspurtBegin { get; set; }
        [DataMember]
        public int Spielzeit { get; set; }
        [DataMember]
        public int VerlaengerungSpielzeit { get; set; }
        [DataMember]
        public int ChancenfaktorMaximum { get; set; }
        [DataMember]
        public int SpezialaktionKeineKartenChancenfaktor { get; set; }
        [DataMember]
        public int KartenChancenfaktorMaximum { get; set; }
        [DataMember]
        public int KartenChancefaktor { get; set; }
        [DataMember]
        public int RoteKarteChancenfaktorMaximum { get; set; }
        [DataMember]
        public int RoteKarteChancenfaktor { get; set; }
        [DataMember]
        public int GlobaleFussballspielerpositionGewichtung { get; set; }
        [DataMember]
        public int RoteKarteSperrzeit { get; set; }
        [DataMember]
        public int Heimvorteil { get; set; }
        [DataMember]
        public int FrischeKostenProSpiel { get; set; }
        [DataMember]
        public int XpProSpiel { get; set; }
        [DataMember]
        public int EuroProSpiel { get; set; }

        /// <summary>
        /// Ignores its argument and returns an empty string.
        /// </summary>
        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            return String.Empty;
        }
    }
}
