/*
 * Configuration entries that tie an opponent bucket to one of two matchmaking modes. A sequential
 * entry gives the number of games played against its bucket, and a random entry gives a base
 * weight plus changes applied per win or loss. Both HasError methods first require a bucket, then
 * pass on the bucket's own validation, then check their own count or weight. They return the first
 * message, or an empty string if all checks pass.
 */
using System;
using Evmefen.Shared.Entities.ErrorHandling;
using Evmefen.Shared.Entities.Weltpokal.MatchmakingCalculation;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Weltpokal.Matchmaking
{
    [Serializable]
    [DataContract]
    public class WeltpokalMatchmakingEntry
    {
        /// <summary>
        /// The Gegenspieler Bucket which is referred by the Entry.
        /// </summary>
        [DataMember]
        public WeltpokalBucket Bucket { get; set; }


    }



    [Serializable]
    [DataContract]
    public class WeltpokalMatchmakingSequentiellEntry : WeltpokalMatchmakingEntry, IErrorHandling
    {
        /// <summary>
        /// Anzahl der abzuarbeitenden Spiele
        /// </summary>
        [DataMember]
        public int AmountSpiele { get; set; }


        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            if (Bucket == null)
            {
                return "A WeltpokalMatchmaking is missing a Bucket, please define it first";
            }

            string bucketError = Bucket.HasError(datapackageErrorHandling);
            // Any non-empty bucket message is passed on unchanged, so bucket problems are reported
            // before the entry's own fields.
            if (bucketError != string.Empty)
            {
                return bucketError;
            }

            // A zero count would add nothing to the running sum in
            // MatchmakingCalculationSequential, so this bucket would never be chosen.
            if (AmountSpiele == 0)
            {
                return "The AmountSpiele is not valid, please ensure AmountSpiele > 0";
            }

            return string.Empty;
        }
    }
    [Serializable]
    [DataContract]
    public class WeltpokalMatchmakingRandomEntry : WeltpokalMatchmakingEntry, IErrorHandling
    {
        /// <summary>
        /// Basis Gewichtung beim Bucket zufall.
        /// </summary>
        [DataMember]
        public int Gewichtung { get; set; }

        /// <summary>
        /// Änderung der Gewichtung beim Bucket nach einem Sieg.
        /// </summary>
        [DataMember]
        public int GewichtungSieg { get; set; }

        /// <summary>
        /// Änderung der Gewichtung beim Bucket nach einer Niederlage.
        /// </summary>
        [DataMember]
        public int GewichtungNiederlage { get; set; }

        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            if (Bucket == null)
            {
                return "A WeltpokalMatchmaking is missing a Bucket, please define it first";
            }

            string bucketError = Bucket.HasError(datapackageErrorHandling);
            if (bucketError != string.Empty)
            {
                return bucketError;
            }

            // Only the base weight is checked here; MatchmakingCalculationRandom clamps each
            // adjusted weight at 0 after every game.
            if (Gewichtung == 0)
            {
                return "The Gewichtung is not valid, please ensure Gewichtungen > 0";
            }

            return string.Empty;
        }
    }
}
