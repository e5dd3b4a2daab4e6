/*
 * Client for profile endpoints; each call serializes its single argument as the JSON body and
 * returns the typed result through the callback.
 */
namespace Evmefen.Shared.Services
{
	using Evmefen.Shared.Authorization;
	using Evmefen.Shared.Enums;
	using Evmefen.Shared.Rest;
	using System;

	public class ProfileProxy : BackendProxy, IProfileProxy
	{
		public void ConnectFacebook(string accessToken, Action<Response<FacebookConnectResult>> callback)
		{
			this.SendRequest("/Profile/ConnectFacebook", accessToken, callback);
		}

		public void ConnectSocial(SocialAuth auth, Action<Response<SocialConnectResult>> callback)
		{
			this.SendRequest("/Profile/ConnectSocial", auth, callback);
		}
	}
}
