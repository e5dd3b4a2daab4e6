/*
 * Settable IAccessTokenRefreshResult that FacebookMock.RefreshAccessToken passes to its callback
 * with only AccessToken set, so callers see a successful refresh.
 */
using Facebook.Unity;
using System.Collections.Generic;

namespace Evmefen.Framework.Platform.SocialMedia
{
    public class FacebookRefreshAccessTokenMock : IAccessTokenRefreshResult
    {
        public string Error { get; set; }

        public IDictionary<string, object> ResultDictionary { get; set; }

        public string RawResult { get; set; }

        public bool Cancelled { get; set; }

        public AccessToken AccessToken { get; set; }
    }
}
