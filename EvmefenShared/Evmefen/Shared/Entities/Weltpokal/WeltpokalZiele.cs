/*
 * Holds a Stufe's list of point goals and answers which goals a point total has reached.
 * `WeltpokalUser` compares those results before and after a match to queue rewards, and at season
 * end to choose promotion, staying or relegation. `HasError` validates each goal in turn.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Weltpokal
{
    [Serializable]
    [DataContract]
    public class WeltpokalZiele
    {
        [DataMember]
        public List<WeltpokalZiel> Ziele { get; set; }

        /// <summary>
        /// True when any goal carries a `Klassenerhalt` effect.
        /// </summary>
        public bool IsAbstiegMoeglich
        {
            get { return Ziele.Exists((x) => (x.Effekte.Exists((y) => y.Type == WeltpokelEffektTyp.Klassenerhalt))); }
        }

        public bool IsAbstieg(int anzahlPunkte)
        {
            return false;
        }

        /// <summary>
        /// Returns the first goal in list order whose `AnzahlPunkte` is at least the given points,
        /// or null if none is. For example, with thresholds 3, 6 and 9 and points 5, this gives the
        /// goal at 6.
        /// </summary>
        public WeltpokalZiel FindUnlockableZielBy(int points)
        {
            for (int i = 0; i < Ziele.Count; i++)
            {
                WeltpokalZiel zwischenZiel = Ziele[i];
                if (zwischenZiel.AnzahlPunkte >= points)
                {
                    return zwischenZiel;
                }
            }

            return null;
        }

        /// <summary>
        /// Collects every goal whose threshold is at or below the points, keeping list order. For
        /// example, 6 points against 3, 6 and 9 gives the first two. Zero goals or zero points can
        /// give an empty list.
        /// </summary>
        public List<WeltpokalZiel> FindUnlockableZieleBy(int points)
        {
            List<WeltpokalZiel> zwischenZielListe = new List<WeltpokalZiel>();
            for (int i = 0; i < Ziele.Count; i++)
            {
                WeltpokalZiel zwischenZiel = Ziele[i];
                if (points >= zwischenZiel.AnzahlPunkte)
                {
                    zwischenZielListe.Add(zwischenZiel);
                }
            }

            return zwischenZielListe;
        }

        /// <summary>
        /// Returns null when the index is at or past the end of the list.
        /// </summary>
        public WeltpokalZiel GetZielByIndex(int zielindex)
        {
            if (Ziele.Count <= zielindex)
                return null;

            return Ziele[zielindex];
        }

        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            foreach (var ziel in Ziele)
            {
                var error = ziel.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                    return error;
            }

            return string.Empty;
        }
    }
}
