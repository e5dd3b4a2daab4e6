/*
 * Defines one Weltpokal level: its match count, purchasable extra games, point goals and
 * matchmaking buckets. The constructor creates every sub-object so a new instance can be validated
 * and queried at once. `HasError` checks the id, then the matchmaking setup, then the bucket count
 * against the total games, then the goals, stopping at the first failure. Every message is wrapped
 * with the Stufe id.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;
using Evmefen.Shared.Entities.Weltpokal.Matchmaking;

namespace Evmefen.Shared.Entities.Weltpokal
{
    [Serializable]
    [DataContract]
    public class WeltpokalStufe : IErrorHandling
    {
        /// <summary>
        /// Deserialized instances take their sub-objects from the data, so these defaults only
        /// cover freshly constructed Stufen.
        /// </summary>
        public WeltpokalStufe()
        {
            SpielKonfiguration = new SpielKonfiguration();
            WeltpokalZusatzspiele = new WeltpokalZusatzspiele();
            WeltpokalZiele = new WeltpokalZiele();
            MatchMaking = new WeltpokalStufeMatchmaking();
        }

        [DataMember]
        public int AnzahlMaxSpiele { get; set; }

        [DataMember]
        public int StufeId { get; set; }

        [DataMember]
        public SpielKonfiguration SpielKonfiguration { get; set; }

        [DataMember]
        public WeltpokalZusatzspiele WeltpokalZusatzspiele { get; set; }

        [DataMember]
        public WeltpokalZiele WeltpokalZiele { get; set; }

        [DataMember]
        public WeltpokalStufeMatchmaking MatchMaking { get; set; }

        [DataMember]
        public int CacheSize { get; set; }

        /// <summary>
        /// Total games playable in this Stufe when every extra game is bought. For example, 8
        /// regular games plus 2 extras gives 10.
        /// </summary>
        public int AnzahlMaxSpieleUndZusatzSpiele
        {
            get { return AnzahlMaxSpiele + WeltpokalZusatzspiele.AnzahlZusatzSpiele; }
        }

        public bool IsAbstieg(int anzahlPunkte)
        {
            return WeltpokalZiele.IsAbstieg(anzahlPunkte);
        }

        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            if (StufeId <= 0)
            {
                return FormatErrorMsg("Stufe must have to be higher then 0.");
            }

            var matchmakingObjectError = MatchMaking.HasError(datapackageErrorHandling);
            if (matchmakingObjectError != String.Empty)
            {
                return FormatErrorMsg(matchmakingObjectError);
            }


            // At least one bucket must exist. After that, the total of regular and extra games
            // must be at least the bucket count. For example, 8 + 2 = 10 games with 12 buckets is
            // rejected.
            var bucketCount = MatchMaking.GetBucketCount();
            if (bucketCount == 0)
            {
                return FormatErrorMsg("Please define Buckets first");
            }

            if (AnzahlMaxSpieleUndZusatzSpiele < MatchMaking.GetBucketCount())
            {
                return FormatErrorMsg("There are more matches than buckets");
            }

            var weltpokalZieleError = WeltpokalZiele.HasError(datapackageErrorHandling);
            if (!String.IsNullOrEmpty(weltpokalZieleError))
                return FormatErrorMsg(weltpokalZieleError);

            return String.Empty;
        }

        public WeltpokalBucket GetBucket(int bucketIndex)
        {
            return MatchMaking.GetBucket(bucketIndex);
        }

        string FormatErrorMsg(string error)
        {
            return string.Format("An Error occured in Weltpokalstufe: {0} Error: {1}", StufeId, error);
        }
    }
}
