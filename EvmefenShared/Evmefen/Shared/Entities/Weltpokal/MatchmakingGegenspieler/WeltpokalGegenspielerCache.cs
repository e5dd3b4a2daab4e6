using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.Weltpokal.Matchmaking;
using Evmefen.Shared.Entities.Weltpokal.MatchmakingCalculation;

namespace Evmefen.Shared.Entities.Weltpokal.MatchmakingGegenspieler
{
    /// <summary>
    /// Opponent data for one bucket of one stufe, keyed by player Guid.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GegenspielerBucket
    {
        public GegenspielerBucket(Matchplan matchplan, int bucketIndex, int stufe, Dictionary<Guid, StaerkeAttributesFussballspieler> staerkeAttributesFussballspieler)
        {
            StaerkeAttributesFussballspieler = staerkeAttributesFussballspieler;
            Matchplan = matchplan;
            BucketIndex = bucketIndex;
            StufeId = stufe;
        }

        [DataMember]
        public Matchplan Matchplan { get; set; }

        [DataMember]
        public int BucketIndex { get; set; }

        [DataMember]
        public int StufeId { get; set; }

        [DataMember]
        public Dictionary<Guid, StaerkeAttributesFussballspieler> StaerkeAttributesFussballspieler { get; set; }


    }
    /// <summary>
    /// One cache per stufe; buckets are keyed by bucket index and created on first use.
    /// </summary>
    [DataContract]
    public class WeltpokalStufeCache
    {
        public WeltpokalStufeCache()
        {
            Buckets = new Dictionary<int, WeltpokalBucketCache>();
        }
        /// <summary>
        /// Liefert den aktualisierten Bucket, oder null wenn sich nichts geaendert hat.
        /// </summary>
        /// <param name="updates">Updates, die alle den gleichen Bucket betreffen.</param>
        /// <param name="bucketKonfig">Konfiguration des Buckets.</param>
        public WeltpokalBucketCache AddUpdate(List<WeltpokalGegenspielerEntryUpdate> updates, WeltpokalBucket bucketKonfig)
        {
            // updates must not be empty, since First throws. Only the first entry's BucketIndex is
            // read, so all entries must share one bucket.
            var bucket = GetBucket(updates.First().BucketIndex);

            /// Prüfen ob gültig.
            if (bucket.AddUpdate(updates, bucketKonfig))
                return bucket;

            return null;
        }

        [DataMember]
        public Dictionary<int, WeltpokalBucketCache> Buckets { get; set; }


        /// <summary>
        /// Never returns null; a missing index gets an empty bucket.
        /// </summary>
        private WeltpokalBucketCache GetBucket(int bucketIndex)
        {
            if (!Buckets.ContainsKey(bucketIndex))
            {
                Buckets.Add(bucketIndex, new WeltpokalBucketCache());
            }
            return Buckets[bucketIndex];
        }
    }

    [DataContract]
    public class WeltpokalGegenspielerCache
    {
        public WeltpokalGegenspielerCache(Guid id)
        {
            Id = id;
        }

        [DataMember]
        public Guid Id { get; set; }
    }


    [DataContract]
    public class WeltpokalBucketCache
    {
        public WeltpokalBucketCache()
        {
            Gegenspieler = new List<WeltpokalGegenspielerCache>();
        }
        [DataMember]
        public List<WeltpokalGegenspielerCache> Gegenspieler { get; set; }

        /// <summary>
        /// Bucket hat immer konstante Groesse, neue Ids werden hinten angehaengt und die aeltesten vorne entfernt.
        /// Ids, die schon enthalten sind, werden nicht doppelt eingetragen.
        /// </summary>
        /// <param name="updates">Updates fuer diesen Bucket.</param>
        /// <param name="bucketKonfig">Konfiguration des Buckets mit der Groesse.</param>
        public bool AddUpdate(List<WeltpokalGegenspielerEntryUpdate> updates, WeltpokalBucket bucketKonfig)
        {
            bool hasUpdate = false;
            // Number of oldest entries to drop so the list ends at Size: 8 entries, Size 10 and 4
            // updates gives 2. Each duplicate adds nothing and lowers the count by one.
            var removeAmount = Gegenspieler.Count - bucketKonfig.Size + updates.Count;

            foreach (var update in updates)
            {
                // Also sees Ids appended earlier in this loop, so an Id repeated within updates
                // counts as a duplicate.
                if (Gegenspieler.All(x => x.Id != update.GegenspielerId))
                {
                    Gegenspieler.Add(new WeltpokalGegenspielerCache(update.GegenspielerId));

                    hasUpdate = true;
                }
                else
                {
                    removeAmount--;
                }
            }

            // Zero or below means the list stays within Size. Dropping happens after appending, so
            // new Ids are lost only when more new Ids arrive than Size.
            if (removeAmount > 0)
            {
                Gegenspieler.RemoveRange(0, removeAmount);
            }

            // True only when a new Id was added; trimming alone returns false.
            return hasUpdate;
        }
    }

    [DataContract]
    public class WeltpokalCache
    {
        public WeltpokalCache()
        {
            Stufen = new Dictionary<int, WeltpokalStufeCache>();
        }

        /// <summary>
        /// Bucket hat immer konstante Groesse, Updates enthaelten aber keine doppelten Ids.
        /// 
        /// Updates werden schichtweise reingestellt, die Rueckgabe Dictionary enthaelt danach das erfolgreiche Bucket update -> Key Pair.
        /// </summary>
        /// <param name="updates">Alle Updates, beliebig ueber Stufen und Buckets verteilt.</param>
        /// <param name="konfig">Weltpokal Konfiguration mit den Buckets.</param>
        public Dictionary<string, WeltpokalBucketCache> AddUpdates(List<WeltpokalGegenspielerEntryUpdate> updates, WeltpokalKonfiguration konfig)
        {
            var updatedBuckets = new Dictionary<string, WeltpokalBucketCache>();

            /// Schichten
            var batches = new Dictionary<string, List<WeltpokalGegenspielerEntryUpdate>>();
            foreach (var update in updates)
            {
                // Groups updates per stufe and bucket, so each bucket is updated once and the size
                // rule covers the whole batch.
                var bucket = BucketHelper.GetId(update.StufeId, update.BucketIndex);

                /// Key initialisieren.
                if (!batches.ContainsKey(bucket))
                {
                    batches.Add(bucket, new List<WeltpokalGegenspielerEntryUpdate>());
                }

                /// Update anhaengen
                batches[bucket].Add(update);
            }

            /// Jede schicht einzeln "Zelle" akualisieren.
            foreach (var batch in batches)
            {
                // Relies on BucketHelper splitting its own GetId key back into both parts.
                int stufeId = BucketHelper.GetStufeId(batch.Key);
                int bucketIndex = BucketHelper.GetBucketIndex(batch.Key);

                var stufe = GetStufe(stufeId);
                var one = stufe.AddUpdate(batches[batch.Key], konfig.GetBucket(stufeId, bucketIndex));
                // Buckets that gained no new Id are left out of the result.
                if (one != null)
                {
                    updatedBuckets.Add(batch.Key, one);
                }
            }

            return updatedBuckets;
        }

        [DataMember]
        public Dictionary<int, WeltpokalStufeCache> Stufen { get; set; }


        /// <summary>
        /// Creates an empty stufe cache on first access, so the result is never null.
        /// </summary>
        private WeltpokalStufeCache GetStufe(int stufeId)
        {
            if (!Stufen.ContainsKey(stufeId))
            {
                Stufen.Add(stufeId, new WeltpokalStufeCache());
            }
            return Stufen[stufeId];
        }


    }
}
