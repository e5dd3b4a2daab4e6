/*
 * Records one Weltpokal match against a named opponent, with its score taken from the home side.
 * GetErgebnis compares home and away goals, and GetPunkte turns that result into points.
 */
using System;

namespace Evmefen.Shared.Entities.Weltpokal
{
    [System.Serializable]
    [System.Runtime.Serialization.DataContract]
    public class WeltpokalHistoryEntry
    {
        [System.Runtime.Serialization.DataMember] public int HeimTore { get; set; }
        [System.Runtime.Serialization.DataMember] public int AuswaertsTore { get; set; }
        [System.Runtime.Serialization.DataMember] public Guid GegenspielerGuid { get; set; }
        [System.Runtime.Serialization.DataMember] public Guid SpielberichtId { get; set; }
        [System.Runtime.Serialization.DataMember] public int BucketIndex { get; set; }
        [System.Runtime.Serialization.DataMember] public string GegenspielerName { get; set; }

        public WeltpokalErgebnis GetErgebnis()
        {
            if (HeimTore == AuswaertsTore)
            {
                return WeltpokalErgebnis.Unentschieden;
            }

            return HeimTore > AuswaertsTore
                ? WeltpokalErgebnis.Sieg
                : WeltpokalErgebnis.Niederlage;
        }

        /// <summary>
        /// A win gives 3 points, a draw 1 and a loss 0; for example, 2:2 gives 1 and 1:3 gives 0.
        /// </summary>
        public int GetPunkte()
        {
            switch (GetErgebnis())
            {
                case WeltpokalErgebnis.Sieg:
                    return 3;
                case WeltpokalErgebnis.Unentschieden:
                    return 1;
            }
            return 0;
        }
    }
}
