/*
 * Bundles the social, Facebook and guest credential objects for one login attempt.
 */
namespace Evmefen.Shared.Authorization {

    [System.Serializable]
    public class LoginInfo {
        /// <summary>
        /// The parameterless constructor fills all three with empty instances so none is null; the
        /// other constructor stores its arguments unchecked.
        /// </summary>
        public LoginInfo() {
            SocialData = new SocialAuth();
            FacebookData = new FacebookAuth();
            GuestData = new GuestAuth();
        }

        public LoginInfo(SocialAuth socialData, FacebookAuth facebookData, GuestAuth guestData) {
            SocialData = socialData;
            FacebookData = facebookData;
            GuestData = guestData;
        }

        public SocialAuth SocialData { get; set; }
        public FacebookAuth FacebookData { get; set; }
        public GuestAuth GuestData { get; set; }
    }
}
