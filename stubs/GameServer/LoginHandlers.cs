// The game server's stand-in: /Login, /Profile, /ServerInfo and /Data.
namespace Prilaza.Server
{
    using System;
    using Evmefen.Shared.Authorization;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.RestEntity;
    using Evmefen.Shared.UIEntities;
    using Newtonsoft.Json;

    public static class LoginHandlers
    {
        public static void Register(Routes routes)
        {
            routes.Add<LoginInfo>("/Login/Login", Login);
            routes.Add<string>("/Profile/ConnectFacebook", ConnectFacebook);
            routes.Add<SocialAuth>("/Profile/ConnectSocial", ConnectSocial);
            routes.Add<ServerInfoRequest>("/ServerInfo/GetServerInfo", GetServerInfo);
            routes.Add("/Data/GetVersion", s => s.DataPackage.DataPackageVersion);
            routes.Add("/Data/GetPackage", s => JsonConvert.SerializeObject(s.DataPackage)); // a string holding the package's JSON
        }

        /// <summary>
        /// Every device logs in to the one club; the guest id is echoed, Facebook and social data are taken as they come.
        /// </summary>
        private static object Login(ServerState s, LoginInfo info)
        {
            LoginType type = LoginType.Guest;
            if (info != null && info.FacebookData != null && !string.IsNullOrEmpty(info.FacebookData.AccessToken))
            {
                type |= LoginType.Facebook;
            }

            if (info != null && info.SocialData != null && !string.IsNullOrEmpty(info.SocialData.PlayerId))
            {
                type |= LoginType.Social;
            }

            string guestId = info != null && info.GuestData != null && !string.IsNullOrEmpty(info.GuestData.DeviceId)
                ? info.GuestData.DeviceId
                : Guid.NewGuid().ToString();
            return new LoginResponse(type, LoginError.None, Context(s), guestId);
        }

        /// <summary>
        /// The club as it is now, with the special offers its level unlocked.
        /// </summary>
        private static LoginContext Context(ServerState s)
        {
            s.Club.ServerTimeInUtc = s.Now;
            ShopHandlers.GetSpecialOffersState(s);
            MatchHandlers.LigaBeitreten(s);
            return s.Club;
        }

        private static object ConnectFacebook(ServerState s, string accessToken)
        {
            if (string.IsNullOrEmpty(accessToken))
            {
                return FacebookConnectResult.Failure;
            }

            if (s.AccountsOfOtherClubs.Contains(accessToken))
            {
                return FacebookConnectResult.AlreadyConnected;
            }

            s.FacebookToken = accessToken;
            return FacebookConnectResult.Connected;
        }

        private static object ConnectSocial(ServerState s, SocialAuth auth)
        {
            if (auth == null || string.IsNullOrEmpty(auth.PlayerId))
            {
                return SocialConnectResult.Failure;
            }

            if (s.AccountsOfOtherClubs.Contains(auth.PlayerId))
            {
                return SocialConnectResult.AlreadyConnected;
            }

            return SocialConnectResult.Connected;
        }

        /// <summary>
        /// The data package as the seed has it: the client compares its version with the package's minimum client version
        /// (an older client asks for an update, a newer Major.Minor redirects to LoginServerSecondaryUrl).
        /// </summary>
        private static object GetServerInfo(ServerState s, ServerInfoRequest request)
        {
            return new ServerInfoResponse { DataPackage = s.DataPackage, MaintenanceInfo = s.Maintenance };
        }
    }
}
