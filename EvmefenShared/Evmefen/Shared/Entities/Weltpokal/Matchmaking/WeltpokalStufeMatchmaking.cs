/*
 * Holds the matchmaking setup of one Weltpokal stage as either a sequential or a random entry
 * list. Every accessor uses the sequential list when it is non-empty and otherwise falls back to
 * the random list. As a result, bucket counts, bucket lists and the returned calculator all
 * describe the same mode. HasError requires exactly one non-empty mode and then validates each of
 * its entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;
using Evmefen.Shared.Entities.Weltpokal.MatchmakingCalculation;

namespace Evmefen.Shared.Entities.Weltpokal.Matchmaking
{
    [DataContract]
    public class WeltpokalStufeMatchmaking : IErrorHandling
    {

        public WeltpokalStufeMatchmaking()
        {
            MatchmakingTypeRandom = new List<WeltpokalMatchmakingRandomEntry>();
            MatchmakingTypeSequentiell = new List<WeltpokalMatchmakingSequentiellEntry>();
        }

        [DataMember]
        public List<WeltpokalMatchmakingRandomEntry> MatchmakingTypeRandom { get; set; }

        [DataMember]
        public List<WeltpokalMatchmakingSequentiellEntry> MatchmakingTypeSequentiell { get; set; }

        public int GetBucketCount()
        {
            if (MatchmakingTypeSequentiell?.Count > 0)
            {
                return MatchmakingTypeSequentiell.Count;
            }
            if (MatchmakingTypeRandom?.Count > 0)
            {
                return MatchmakingTypeRandom.Count;
            }

            return 0;
        }

        public IMatchmakingCalculation GetMatchmakingCalculator()
        {
            // Returns a new calculator for the active mode, or null when neither list has entries.
            if (MatchmakingTypeSequentiell?.Count > 0)
            {
                return new MatchmakingCalculationSequential();
            }
            if (MatchmakingTypeRandom?.Count > 0)
            {
                return new MatchmakingCalculationRandom();
            }

            return null;
        }

        public List<WeltpokalMatchmakingEntry> GetBuckets()
        {
            if (MatchmakingTypeSequentiell?.Count > 0)
            {
                // The entries are cast to the base type and copied into a new list, so changing
                // the returned list leaves the stored lists untouched, while the entry objects
                // themselves are shared.
                return MatchmakingTypeSequentiell.Cast<WeltpokalMatchmakingEntry>().ToList();
            }

            if (MatchmakingTypeRandom?.Count > 0)
            {
                return MatchmakingTypeRandom.Cast<WeltpokalMatchmakingEntry>().ToList();
            }

            return new List<WeltpokalMatchmakingEntry>();
        }

        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            if (MatchmakingTypeSequentiell == null && MatchmakingTypeRandom == null)
            {
                return "Please define at least one Matchmaking Entry";
            }
            // Together with the null check above, this covers one list being null and the other
            // empty; both cases give the same message.
            if ((MatchmakingTypeSequentiell?.Count ?? 0) == 0 && (MatchmakingTypeRandom?.Count ?? 0) == 0)
            {
                return "Please define at least one Matchmaking Entry";
            }
            // Filling both modes is rejected because every accessor would use only the sequential
            // list.
            if (MatchmakingTypeSequentiell?.Count > 0 && MatchmakingTypeRandom?.Count > 0)
            {
                return "Please select only one Matchmaking type, Sequentiell or Random";
            }

            if (MatchmakingTypeSequentiell != null)
                foreach (WeltpokalMatchmakingSequentiellEntry entry in MatchmakingTypeSequentiell)
                {
                    string hasError = entry.HasError(datapackageErrorHandling);
                    if (hasError != string.Empty)
                    {
                        return hasError;
                    }
                }

            if (MatchmakingTypeRandom != null)
                foreach (WeltpokalMatchmakingRandomEntry entry in MatchmakingTypeRandom)
                {
                    string hasError = entry.HasError(datapackageErrorHandling);
                    if (hasError != string.Empty)
                    {
                        return hasError;
                    }
                }

            return string.Empty;
        }

        public int GetBucketSize(int index)
        {
            List<WeltpokalMatchmakingEntry> entries = GetBuckets();
            // An out-of-range index gives size 0 instead of throwing.
            if (index >= entries.Count || index < 0) return 0;
            return entries[index].Bucket.Size;
        }

        public WeltpokalBucket GetBucket(int bucketIndex)
        {
            // An out-of-range index gives null. GetBucketCount and GetBuckets pick the same list,
            // so this bound matches the list being indexed.
            if (bucketIndex >= GetBucketCount() || bucketIndex < 0) return null;
            return GetBuckets()[bucketIndex].Bucket;
        }

        public int GetBucketByMannschaftsStaerke(int teamStaerke)
        {
            // Returns the index of the first bucket whose Teamstaerke range contains teamStaerke,
            // or -1 if none does; with overlapping ranges the earlier entry wins.
            int i = 0;
            foreach (WeltpokalMatchmakingEntry entry in GetBuckets())
            {
                if (entry.Bucket.Teamstaerke.IsInRange(teamStaerke))
                    return i;
                i++;
            }

            return -1;
        }
    }
}
