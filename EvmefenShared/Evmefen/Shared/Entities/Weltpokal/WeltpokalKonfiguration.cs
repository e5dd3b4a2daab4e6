/*
 * Holds the whole Weltpokal configuration: the ordered list of Stufen, reminder intervals, points
 * per win, draw and loss, and a per-match opponent update setting. `HasError` validates every
 * Stufe and their numbering. `GetStufe` resolves any id to an existing Stufe by clamping, and
 * `GetBucket` and `WeltpokalUser` build on it. Callers elsewhere always receive a Stufe from
 * `GetStufe` rather than indexing the list themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.Weltpokal.Matchmaking;

namespace Evmefen.Shared.Entities.Weltpokal
{
    [Serializable]
    [DataContract]
    public class WeltpokalKonfiguration
    {
        public WeltpokalKonfiguration()
        {
            WeltpokalStufen = new List<WeltpokalStufe>();
        }

        [DataMember]
        public EntityTimeSpan RanglisteReminderInterval { get; set; }

        [DataMember]
        public EntityTimeSpan GegenspielerReminderInterval { get; set; }

        [DataMember]
        public List<WeltpokalStufe> WeltpokalStufen { get; set; }

        [DataMember]
        public int WinPoints { get; set; }

        [DataMember]
        public int DrawPoints { get; set; }

        [DataMember]
        public int LosePoints { get; set; }

        [DataMember]
        public int UpdateGegenspielerPerMatch { get; set; }

        /// <summary>
        /// Stufe ids must run 1, 2, 3, … in list order. Each Stufe's own error is reported before
        /// its order error. For example, ids 1, 3 fail on the second entry with the reorder
        /// message, while an empty list passes.
        /// </summary>
        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            var expectedStufe = 1;
            foreach (var weltpokalStufe in WeltpokalStufen)
            {
                var isExpected = expectedStufe == weltpokalStufe.StufeId;
                var error = weltpokalStufe.HasError(datapackageErrorHandling);
                if (error != String.Empty)
                {
                    return error;
                }

                if (!isExpected)
                {
                    return FormatErrorMsg("Stufe is out of numeric order, please reorder list", weltpokalStufe.StufeId);
                }

                expectedStufe++;
            }

            return String.Empty;
        }

        /// <summary>
        /// An exact id match is returned first. An id above the highest id yields the highest
        /// Stufe. Any other miss, whether below the lowest id or in a gap, yields the lowest Stufe.
        /// For example, with ids 1, 2, 4: 9 gives 4, 0 gives 1, and 3 gives 1. On an empty list,
        /// LINQ `Max` throws `InvalidOperationException`.
        /// </summary>
        public WeltpokalStufe GetStufe(int stufeId)
        {
            var weltpokalStufe = WeltpokalStufen.FirstOrDefault((x) => x.StufeId == stufeId);
            if (weltpokalStufe != null)
                return weltpokalStufe;

            var maxStufeId = WeltpokalStufen.Max((x) => x.StufeId);
            if (stufeId > maxStufeId)
                return WeltpokalStufen.First((x) => x.StufeId == maxStufeId);

            var minStufeId = WeltpokalStufen.Min((x) => x.StufeId);
            return WeltpokalStufen.First((x) => x.StufeId == minStufeId);
        }

        /// <summary>
        /// Delegates the bucket lookup to the clamped Stufe, so an unknown stufeId still reads a
        /// bucket from the nearest end Stufe.
        /// </summary>
        public WeltpokalBucket GetBucket(int stufeId, int bucketIndex)
        {
            var weltpokalStufe = GetStufe(stufeId);
            if (weltpokalStufe == null)
                return null;
            return weltpokalStufe.GetBucket(bucketIndex);
        }

        /// <summary>
        /// Calls the callback with each Stufe and its list position in order. Returning true from
        /// the callback stops the loop and makes this method return true; otherwise it returns
        /// false after the last Stufe.
        /// </summary>
        public bool EachStufe(Func<WeltpokalStufe, int, bool> onStufe)
        {
            for (var index = 0; index < WeltpokalStufen.Count; index++)
            {
                var returnValue = onStufe(WeltpokalStufen[index], index);
                if (returnValue == true)
                    return true;
            }

            return false;
        }

        string FormatErrorMsg(string error, int stufeId)
        {
            return string.Format("An Error occured in WeltpokalKonfiguration: Stufe id, {0} Error: {1}", stufeId, error);
        }
    }
}
