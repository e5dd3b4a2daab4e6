/*
 * Selects the bucket by the number of games played. With AmountSpiele 2 and 3, games 0–1 use
 * bucket 0, games 2–4 use bucket 1, and later games stay on the last bucket.
 */
using System;
using Evmefen.Shared.Entities.Weltpokal.Matchmaking;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Weltpokal.MatchmakingCalculation
{
    [Serializable]
    [DataContract]
    public class MatchmakingCalculationSequential :IMatchmakingCalculation
    {

        public int CalculateBucketIndex(WeltpokalHistory history, WeltpokalStufeMatchmaking matchmaking)
        {
            // The number of games already played is the zero-based index of the next game.
            int spielIndex = history.Entries.Count;
            int spielCount = 0;

            for (int i = 0; i < matchmaking.MatchmakingTypeSequentiell.Count; i++)
            {
                spielCount += matchmaking.MatchmakingTypeSequentiell[i].AmountSpiele;

                if (spielIndex < spielCount)
                    return i;
            }

            return matchmaking.MatchmakingTypeSequentiell.Count - 1;
        }
    }
}
