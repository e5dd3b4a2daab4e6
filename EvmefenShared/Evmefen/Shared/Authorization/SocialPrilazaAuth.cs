/*
 * Serializable carrier for a social-platform login proof, with Type saying which platform it came
 * from. The Game Center constructor fills the player, bundle, timestamp, signature, key URL and
 * salt fields. The Google Play constructor fills only Type and Signature.
 */
using System;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Authorization
{
    [Serializable]
    public class SocialPrilazaAuth
    {
        /// <summary>
        /// Leaves every property at its default, so Type is the enum's zero value and every string
        /// is null.
        /// </summary>
        public SocialPrilazaAuth()
        {
            
        }

        public SocialPrilazaAuth(string playerId, string bundleId, ulong timestamp, string signature, string publicKeyUrl, string salt)
        {
            this.Type = SocialType.GameCenter;
            this.PlayerId = playerId;
            this.BundleId = bundleId;
            this.Timestamp = timestamp;
            this.Signature = signature;
            this.PublicKeyUrl = publicKeyUrl;
            this.Salt = salt;
        }

        /// <summary>
        /// The Google Play token is stored in Signature. PlayerId, BundleId, PublicKeyUrl and Salt
        /// stay null, and Timestamp stays 0.
        /// </summary>
        public SocialPrilazaAuth(string googleplayToken)
        {
            this.Type = SocialType.GooglePlay;
            this.Signature = googleplayToken;
        }

        public SocialType Type { get; set; }
        public string PlayerId { get; set; }
        public string BundleId { get; set; }
        public string PublicKeyUrl { get; set; }
        public string Signature { get; set; }
        public string Salt { get; set; }
        public ulong Timestamp { get; set; }
    }
}
