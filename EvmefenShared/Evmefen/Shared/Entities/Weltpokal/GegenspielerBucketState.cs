/*
 * Stores opponent buckets per stage, together with the team's TeamInfo. Buckets maps a stage
 * number to a list whose positions are bucket indexes. AddOrUpdate pads the list with null entries
 * as needed before storing. RemoveBucket nulls an entry instead of shortening the list, so later
 * indexes keep their positions. GetBucket returns null for a missing stage, an index out of range,
 * or a removed bucket.
 */
using System.Collections.Generic;

namespace Evmefen.Shared.Entities.Weltpokal
{
    [System.Runtime.Serialization.DataContract]
    public class GegenspielerBucketState
    {
        public GegenspielerBucketState()
        {
            Buckets = new Dictionary<int, List<MatchmakingGegenspieler.GegenspielerBucket>>();
        }

        [System.Runtime.Serialization.DataMember] public Dictionary<int, List<MatchmakingGegenspieler.GegenspielerBucket>> Buckets { get; set; }
        [System.Runtime.Serialization.DataMember] public TeamInfo TeamInfo { get; set; }



        public bool RemoveBucket(int stufe, int bucketIndex)
        {
            if (!Buckets.ContainsKey(stufe))
            {
                return false;
            }

            var val = Buckets[stufe];
            if (bucketIndex >= val.Count || bucketIndex < 0)
            {
                return false;
            }

            // Setting the entry to null rather than removing it keeps every other bucket at its
            // index.
            val[bucketIndex] = null;
            Buckets[stufe] = val;
            return true;
        }

        public void AddOrUpdate(int stufe, int bucketIndex, MatchmakingGegenspieler.GegenspielerBucket newBucket)
        {
            UpdateBucket(stufe, bucketIndex, newBucket);
        }

        public MatchmakingGegenspieler.GegenspielerBucket GetBucket(int stufe, int bucketIndex)
        {
            if (!Buckets.ContainsKey(stufe))
            {
                return null;
            }

            var val = Buckets[stufe];

            if (val == null || bucketIndex >= val.Count || bucketIndex < 0)
            {
                return null;
            }

            return val[bucketIndex];
        }

        /// <summary>
        /// A negative bucketIndex makes the list indexer throw ArgumentOutOfRangeException, since
        /// EnsureListSize adds nothing for it.
        /// </summary>
        private void UpdateBucket(int stufe, int bucketIndex, MatchmakingGegenspieler.GegenspielerBucket newBucket)
        {
            if (Buckets.ContainsKey(stufe))
            {
                var oldList = Buckets[stufe];
                oldList = EnsureListSize(oldList, bucketIndex);

                oldList[bucketIndex] = newBucket;
                Buckets[stufe] = oldList;
            }
            else
            {
                var newList = new List<MatchmakingGegenspieler.GegenspielerBucket>();
                newList = EnsureListSize(newList, bucketIndex);
                newList[bucketIndex] = newBucket;
                Buckets.Add(stufe, newList);
            }
        }

        /// <summary>
        /// Pads with null entries until desiredIndex fits. Example: a list of 2 entries with
        /// desiredIndex 4 gets 3 nulls and reaches 5 entries; a list that is already long enough is
        /// returned unchanged.
        /// </summary>
        private List<MatchmakingGegenspieler.GegenspielerBucket> EnsureListSize(List<MatchmakingGegenspieler.GegenspielerBucket> oldList, int desiredIndex)
        {
            var oldCount = oldList.Count;
            var newCount = desiredIndex + 1;

            var diffCount = newCount - oldCount;
            if (diffCount <= 0) return oldList;

            oldList.AddRange(new MatchmakingGegenspieler.GegenspielerBucket[diffCount]);
            return oldList;
        }
    }
}
