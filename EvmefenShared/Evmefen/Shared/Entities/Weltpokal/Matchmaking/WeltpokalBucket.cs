/*
 * Holds a serializable team-strength range and a size for matchmaking, reports the first
 * validation error as a message, and checks whether a strength lies in the range.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;

namespace Evmefen.Shared.Entities.Weltpokal.Matchmaking
{
    [Serializable]
    [DataContract]
    public class WeltpokalBucket: IErrorHandling
    {
        [DataMember]
        public MannschaftsstaerkeBucketRange Teamstaerke { get; set; }

        [DataMember]
        public int Size { get; set; }

        /// <summary>
        /// Returns String.Empty when the bucket is valid; otherwise returns the message of the
        /// first failing check, starting with a missing range.
        /// </summary>
        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            if (Teamstaerke == null)
            {
                return "Please define both Teamstaerke";
            }

            var teamStaerkeError = Teamstaerke.HasError();
            if (teamStaerkeError != string.Empty)
            {
                return teamStaerkeError;
            }

            var errorString = Teamstaerke.HasError();
            if (errorString != string.Empty)
            {
                return errorString;
            }

            return String.Empty;
        }

        /// <summary>
        /// Call this only after HasError returns empty, because a null Teamstaerke throws here.
        /// </summary>
        public bool HasEnoughStaerke(int teamstaerke)
        {
            return Teamstaerke.IsInRange(teamstaerke);
        }
    }
}
