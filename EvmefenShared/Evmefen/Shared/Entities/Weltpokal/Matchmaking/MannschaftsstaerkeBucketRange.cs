/*
 * Describes a team-strength interval used by matchmaking. `HasError` validates how the interval is
 * configured, and `IsInRange` tests a strength value against it. The `MaxUnlimited` flag lets the
 * interval be open at the top.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Weltpokal.Matchmaking
{
    [Serializable]
    [DataContract]
    public class MannschaftsstaerkeBucketRange
    {
        public MannschaftsstaerkeBucketRange()
        {
        }

        public MannschaftsstaerkeBucketRange(int min, int max, bool maxUnlimited)
        {
            Min = min;
            Max = max;
            MaxUnlimited = maxUnlimited;
        }

        [DataMember]
        public int Min { get; set; }

        [DataMember]
        public int Max { get; set; }

        [DataMember]
        public Boolean MaxUnlimited { get; set; }

        /// <summary>
        /// Returns an empty string when valid, otherwise a message. Only Min and Max both being 0
        /// is rejected, so Min 0 with Max 5 passes. Min equal to Max is also allowed.
        /// </summary>
        public string HasError()
        {
            if (Min == 0 && Max == 0)
            {
                return "Please set valid Teamstaerke Min & Max > 0";
            }

            if (Min > Max)
            {
                return "TeamstaerkeMin needs to be smaller than TeamstaerkeMax";
            }

            return String.Empty;
        }

        /// <summary>
        /// Both bounds are inclusive. For example, with Min 100 and Max 200, a strength of 200 is
        /// in range and 201 is not. With `MaxUnlimited` set, 201 is in range because Max is
        /// replaced by `int.MaxValue`.
        /// </summary>
        public bool IsInRange(int mannschaftsstaerke)
        {
            var maxValue = MaxUnlimited ? int.MaxValue : Max;
            return mannschaftsstaerke >= Min && mannschaftsstaerke <= maxValue;
        }
    }
}
