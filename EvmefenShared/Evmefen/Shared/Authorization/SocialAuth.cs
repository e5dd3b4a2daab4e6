/*
 * Holds platform sign-in data for a Game Center or Google Play player and converts it field for
 * field to and from SocialAuthJsonObject for transfer. Each platform constructor fixes Type, and
 * ToString renders the fields for logging.
 */
using System;

using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Authorization {

    [Serializable]
    public class SocialAuth {

        public SocialAuth() {
        }

        /// <summary>
        /// Game Center form: sets Type to GameCenter and fills every other property from the
        /// arguments.
        /// </summary>
        public SocialAuth(string playerId, string bundleId, ulong timestamp, string signature, string publicKeyUrl, string salt) {
            Type = SocialType.GameCenter;
            Signature = signature;
            PlayerId = playerId;
            BundleId = bundleId;
            Timestamp = timestamp;

            PublicKeyUrl = publicKeyUrl;
            Salt = salt;
        }

        /// <summary>
        /// Google Play form: only PlayerId and Signature are set; BundleId, PublicKeyUrl and Salt
        /// stay null and Timestamp stays 0.
        /// </summary>
        public SocialAuth(string playerId, string signature) {
            Type = SocialType.GooglePlay;
            PlayerId = playerId;
            Signature = signature;
        }

        /// <summary>
        /// Copies all seven fields from the JSON object; a null jsonObject throws
        /// NullReferenceException.
        /// </summary>
        public SocialAuth(SocialAuthJsonObject jsonObject) {
            Type = jsonObject.Type;
            PlayerId = jsonObject.PlayerId;
            BundleId = jsonObject.BundleId;
            PublicKeyUrl = jsonObject.PublicKeyUrl;
            Signature = jsonObject.Signature;
            Salt = jsonObject.Salt;
            Timestamp = jsonObject.Timestamp;
        }

        public SocialType Type { get; set; }
        public string PlayerId { get; set; }
        public string BundleId { get; set; }
        public string PublicKeyUrl { get; set; }
        public string Signature { get; set; }
        public string Salt { get; set; }
        public ulong Timestamp { get; set; }

        /// <summary>
        /// Mirror of the JSON constructor, so GetJsonObject followed by that constructor reproduces
        /// every property.
        /// </summary>
        public SocialAuthJsonObject GetJsonObject() {
            var result = new SocialAuthJsonObject();

            result.Type = Type;
            result.PlayerId = PlayerId;

            result.BundleId = BundleId;
            result.PublicKeyUrl = PublicKeyUrl;
            result.Signature = Signature;
            result.Salt = Salt;
            result.Timestamp = Timestamp;

            return result;
        }

        public override string ToString() {
            // Timestamp is printed as a number; strings go through CheckString.
            return string.Format("{{Type: {0}, PlayerId: {1}, BundleId: {2}, PublicKeyUrl: {3}, Signature: {4}, Salt: {5}, Timestamp: {6}}}", Type, CheckString(PlayerId), CheckString(BundleId), CheckString(PublicKeyUrl), CheckString(Signature), CheckString(Salt), Timestamp);
        }

        private string CheckString(string input) {
            return string.IsNullOrEmpty(input) ? "null" : input;
        }
    }
}
