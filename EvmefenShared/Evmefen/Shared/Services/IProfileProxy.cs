/*
 * A raw access token string yields a FacebookConnectResult, and a SocialAuth yields a
 * SocialConnectResult, each through the callback.
 */
using Evmefen.Shared.Authorization;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Rest;
using System;

namespace Evmefen.Shared.Services
{
    public interface IProfileProxy
    {
        void ConnectFacebook(string accessToken, Action<Response<FacebookConnectResult>> callback);
        void ConnectSocial(SocialAuth auth, Action<Response<SocialConnectResult>> callback);
    }
}
