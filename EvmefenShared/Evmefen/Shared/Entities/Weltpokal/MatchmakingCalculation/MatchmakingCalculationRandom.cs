/*
 * Picks a random bucket index by weight. Each random entry's weight starts at its base value and
 * is adjusted for every game in the player's history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Shared.Entities.Weltpokal.Matchmaking;
using Evmefen.Shared.Tooling;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Weltpokal.MatchmakingCalculation
{
    [Serializable]
    [DataContract]
    public class MatchmakingCalculationRandom : IMatchmakingCalculation
    {
        public int CalculateBucketIndex(WeltpokalHistory history, WeltpokalStufeMatchmaking matchmaking)
        {
            var gewichtungen = CalculateBucketGewichtungen(history, matchmaking);

            return RandomHelper.RandomGewichtung(gewichtungen);
        }

        public List<int> CalculateBucketGewichtungen(WeltpokalHistory history, WeltpokalStufeMatchmaking matchmaking)
        {
            // Pre-filled with zeros so that the result holds one weight per random entry, at the
            // same index as that entry.
            var gewichtungen = new List<int>(new int[matchmaking.MatchmakingTypeRandom.Count]);

            for (var i = 0; i < matchmaking.MatchmakingTypeRandom.Count; i++)
            {
                WeltpokalMatchmakingRandomEntry entry = matchmaking.MatchmakingTypeRandom[i];
                gewichtungen[i] = entry.Gewichtung;

                foreach (WeltpokalHistoryEntry historyEntry in history.Entries)
                {
                    var result = historyEntry.GetErgebnis();
                    var newGewichtungsValue = gewichtungen[i];
                    // Results other than Sieg and Niederlage leave the weight unchanged.
                    switch (result)
                    {
                        case WeltpokalErgebnis.Sieg:
                            newGewichtungsValue += entry.GewichtungSieg;
                            break;
                        case WeltpokalErgebnis.Niederlage:
                            newGewichtungsValue += entry.GewichtungNiederlage;
                            break;
                    }

                    // The weight is clamped after each game, so a weight driven below zero
                    // restarts from 0 instead of carrying the deficit. Example: base 5, loss -10,
                    // win +4: the loss gives 0, and the win then gives 4.
                    gewichtungen[i] = Math.Max(0, newGewichtungsValue);
                }
            }

            return gewichtungen;
        }
    }
}
