/*
 * Holds one user's Weltpokal state and drives a season through it. `AddMatch` records a report,
 * updates strength tracking and queues newly reached goal rewards. `ClaimBelohnung` consumes those
 * rewards. `CanAbschliessen` requires every game played and every reward claimed.
 * `SaisonAbschliessen` then decides promotion, staying or relegation from the reached goals and
 * calls `SetStufe`, which resets history, bought extras and rewards for the new level. Stufen are
 * always resolved through `WeltpokalKonfiguration.GetStufe`, so ids outside the configured range
 * clamp to the nearest end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Entities.Weltpokal.Matchmaking;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Shared.Entities.Weltpokal
{
    [Serializable]
    [DataContract]
    public class WeltpokalUser
    {
        public WeltpokalUser()
        {
            WeltpokalHistory = new WeltpokalHistory();
            WeltpokalStufeId = 0;
            ClaimableWeltpokalBelohnungen = new List<int>();
            WeltpokalTracking = new WeltpokalTracking();
        }

        [DataMember]
        public WeltpokalHistory WeltpokalHistory { get; set; }

        [DataMember]
        public WeltpokalTracking WeltpokalTracking { get; set; }

        [DataMember]
        public int WeltpokalStufeId { get; set; }

        [DataMember]
        public int AnzahlGekaufteZusatzSpiele { get; set; }

        [DataMember]
        public int HoechsteStufeAchieved { get; set; }

        [DataMember]
        public WeltpokalGegenspieler WeltpokalGegenspieler { get; set; }

        [DataMember]
        public List<int> ClaimableWeltpokalBelohnungen { get; set; }

        [DataMember]
        public int LeftMatchesToUpdateGegenspieler { get; set; }

        /// <summary>
        /// True once the bought count reaches the number of extra games the given Stufe offers,
        /// including when it offers none.
        /// </summary>
        public bool MaxZusatzSpieleGekauft(WeltpokalStufe stufe)
        {
            return AnzahlGekaufteZusatzSpiele >= stufe.WeltpokalZusatzspiele.AnzahlZusatzSpiele;
        }

        /// <summary>
        /// Requires a current `WeltpokalGegenspieler`, whose bucket and Stufe are stored with the
        /// history entry. Rewards are found by comparing reached goals before and after adding the
        /// entry.
        /// </summary>
        public void AddMatch(DataPackage dataPackage, Spielbericht bericht)
        {
            var bucketIndex = WeltpokalGegenspieler.BucketIndex;
            var stufeId = WeltpokalGegenspieler.StufeId;

            SetTeamStrengthTracking(dataPackage, bericht);

            var stufe = dataPackage.WeltpokalKonfiguration.GetStufe(WeltpokalStufeId);

            var completePunkteBefore = WeltpokalHistory.GetCompleteAmountOfPunkte();
            var zieleBefore = stufe.WeltpokalZiele.FindUnlockableZieleBy(completePunkteBefore);

            WeltpokalHistory.AddEntry(bericht, bucketIndex, stufeId, WeltpokalGegenspieler.TeamInfo.Id);

            var completePunkte = WeltpokalHistory.GetCompleteAmountOfPunkte();
            var ziele = stufe.WeltpokalZiele.FindUnlockableZieleBy(completePunkte);

            // Queues positions of newly reached goals. For example, with thresholds 3, 6 and 9 and
            // points going from 5 to 10, the counts go from 1 to 3 and indices 1 and 2 are added.
            // These positions match `Ziele` indices only when `Ziele` is sorted by ascending
            // `AnzahlPunkte`.
            for (int i = zieleBefore.Count; i < ziele.Count; i++)
            {
                ClaimableWeltpokalBelohnungen.Add(i);
            }

            // Decremented once per recorded match; nothing in this class resets it.
            LeftMatchesToUpdateGegenspieler--;
        }

        /// <summary>
        /// Moves the user to a Stufe and starts it fresh: history cleared, bought extras reset to
        /// 0, and claimable rewards emptied. `HoechsteStufeAchieved` only ever rises. The
        /// null-coalescing lines restore members that deserialized data left empty.
        /// </summary>
        public void SetStufe(WeltpokalStufe stufe)
        {
            WeltpokalHistory = WeltpokalHistory ?? new WeltpokalHistory();
            WeltpokalHistory.ClearHistory();
            WeltpokalStufeId = stufe.StufeId;
            if (stufe.StufeId > HoechsteStufeAchieved)
                HoechsteStufeAchieved = stufe.StufeId;
            AnzahlGekaufteZusatzSpiele = 0;
            ClaimableWeltpokalBelohnungen = ClaimableWeltpokalBelohnungen ?? new List<int>();
            ClaimableWeltpokalBelohnungen.Clear();
        }

        /// <summary>
        /// Open while the number of played entries is below the regular games plus the extra games
        /// bought so far. Unbought extras don't count.
        /// </summary>
        public bool HasOpenMatches(WeltpokalKonfiguration weltpokalKonfiguration)
        {
            var stufe = weltpokalKonfiguration.GetStufe(WeltpokalStufeId);
            var history = WeltpokalHistory.Entries.Count;
            var amountOfMatchesForStufe = stufe.AnzahlMaxSpiele + AnzahlGekaufteZusatzSpiele;
            return history < amountOfMatchesForStufe;
        }

        /// <summary>
        /// Returns false for an index that is not queued. Otherwise it removes one occurrence of
        /// the index and returns true.
        /// </summary>
        public bool ClaimBelohnung(int belohnungIndex)
        {
            if (!ClaimableWeltpokalBelohnungen.Contains(belohnungIndex))
            {
                return false;
            }

            ClaimableWeltpokalBelohnungen.Remove(belohnungIndex);
            return true;
        }

        public bool CanAbschliessen(WeltpokalKonfiguration konfig)
        {
            if (HasOpenMatches(konfig))
                return false;

            if (ClaimableWeltpokalBelohnungen.Count > 0)
                return false;

            return true;
        }

        /// <summary>
        /// Any reached goal with an `Aufstieg` or `Meister` effect promotes. Otherwise a
        /// `Klassenerhalt` effect keeps the level and adds an attempt, and any other outcome
        /// relegates. Because `GetStufe` clamps, promotion from the top Stufe and relegation from
        /// the bottom Stufe land on the same Stufe.
        /// </summary>
        public void SaisonAbschliessen(WeltpokalKonfiguration weltpokalKonfiguration, DateTime timeStamp)
        {
            var stufe = weltpokalKonfiguration.GetStufe(WeltpokalStufeId);
            var history = WeltpokalHistory.GetCompleteAmountOfPunkte();
            var zieleFound = stufe.WeltpokalZiele.FindUnlockableZieleBy(history);

            WeltpokalStufe stufeToSet;
            var isAufstieg = zieleFound.Any(x =>
                                            x.Effekte.Any(y => y.Type == WeltpokelEffektTyp.Aufstieg || y.Type == WeltpokelEffektTyp.Meister));

            if (isAufstieg)
            {
                stufeToSet = weltpokalKonfiguration.GetStufe(stufe.StufeId + 1);
                WeltpokalTracking.LastPromotion = timeStamp;
                WeltpokalTracking.AttemptsInCurrentWeltpokalLevel = 1;
            }
            else
            {
                var isKlassenerhalt = zieleFound.Any(x => x.Effekte.Any(y => y.Type == WeltpokelEffektTyp.Klassenerhalt));
                if (isKlassenerhalt)
                {
                    stufeToSet = stufe;
                    WeltpokalTracking.AttemptsInCurrentWeltpokalLevel++;
                }
                else
                {
                    stufeToSet = weltpokalKonfiguration.GetStufe(stufe.StufeId - 1);
                    WeltpokalTracking.LastRelegated = timeStamp;
                    WeltpokalTracking.AttemptsInCurrentWeltpokalLevel = 1;
                }
            }

            // Strength tracking is zeroed so the next season starts unset. `SetStufe` doesn't
            // touch `WeltpokalTracking`.
            WeltpokalTracking.MaxTeamStrength = 0;
            WeltpokalTracking.MinTeamStrength = 0;

            SetStufe(stufeToSet);
        }

        /// <summary>
        /// Returns the cost of the next extra game, or null. A cost exists only when the bought
        /// games are used up (no open matches) and the Stufe still has unbought extras.
        /// </summary>
        public Resource GetZusatzspielKosten(WeltpokalKonfiguration weltpokalKonfiguration)
        {
            var stufe = weltpokalKonfiguration.GetStufe(WeltpokalStufeId);
            var history = WeltpokalHistory.Entries.Count;
            var hasOpenMatches = HasOpenMatches(weltpokalKonfiguration);
            if (hasOpenMatches == false && stufe.AnzahlMaxSpieleUndZusatzSpiele > history)
            {
                // Games beyond the regular count index the extra-game list. For example, with 10
                // regular games, 3 extras, 1 bought and 11 played, the index is 1, the second
                // extra game.
                var zusatzSpielIndex = history - stufe.AnzahlMaxSpiele;
                if (zusatzSpielIndex < stufe.WeltpokalZusatzspiele.Zusatzspiele.Count)
                {
                    var zusatzSpiel = stufe.WeltpokalZusatzspiele.Zusatzspiele[zusatzSpielIndex];
                    return zusatzSpiel.Kosten;
                }
            }

            return null;
        }

        public void KaufeZusatzspiel()
        {
            AnzahlGekaufteZusatzSpiele++;
        }

        /// <summary>
        /// The constructor does not run for DataContract deserialization, so data without tracking
        /// would leave it null. This restores a default.
        /// </summary>
        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            if (WeltpokalTracking == null)
            {
                WeltpokalTracking = new WeltpokalTracking();
            }
        }

        /// <summary>
        /// Sets attempts to 1 before `SetStufe`, since `SetStufe` leaves tracking untouched.
        /// </summary>
        public void Init(WeltpokalStufe stufe)
        {
            WeltpokalTracking.AttemptsInCurrentWeltpokalLevel = 1;
            SetStufe(stufe);
        }

        /// <summary>
        /// Keeps the lowest and highest strength of this season. A stored value of 0 or below is
        /// treated as unset and replaced by the first strength. For example, strengths 50, 40 and
        /// 70 end with Min 40 and Max 70.
        /// </summary>
        void SetTeamStrengthTracking(DataPackage dataPackage, Spielbericht bericht)
        {
            var teamStrength = Backend.Utility.SpielberechnungHelper.MannschaftStaerkeBerechnung.CalculateMannschaftStaerke(dataPackage, bericht);

            if (WeltpokalTracking.MinTeamStrength <= 0)
                WeltpokalTracking.MinTeamStrength = teamStrength;
            if (WeltpokalTracking.MinTeamStrength > teamStrength)
                WeltpokalTracking.MinTeamStrength = teamStrength;

            if (WeltpokalTracking.MaxTeamStrength <= 0)
                WeltpokalTracking.MaxTeamStrength = teamStrength;
            if (WeltpokalTracking.MaxTeamStrength < teamStrength)
                WeltpokalTracking.MaxTeamStrength = teamStrength;
        }
    }
}
