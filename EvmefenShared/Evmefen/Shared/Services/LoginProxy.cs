/*
 * Client for the login endpoints: each method posts its argument to a fixed path through the
 * BackendProxy send path and hands the filtered response to the caller's callback.
 */
namespace Evmefen.Shared.Services
{
	using Evmefen.Shared.Authorization;
	using Evmefen.Shared.Entities;
	using Evmefen.Shared.Rest;
	using System;
	using Evmefen.Shared.UIEntities;

	public class LoginProxy : BackendProxy, ILoginProxy
	{
		public void LoginAdministrator(AdminLogin loginData, Action<Response<bool>> callback)
		{
			this.SendRequest("/Login/LoginAdministrator", loginData, callback);
		}

		public void LoginDeviceId(string deviceId, Action<Response<LoginContext>> callback)
		{
			// Here TBody is inferred as string, so the device id itself is serialized as the JSON
			// body.
			this.SendRequest("/Login/LoginDeviceId", deviceId, callback);
		}

		public void Login(LoginInfo loginInfo, Action<Response<LoginResponse>> callback)
		{
			this.SendRequest("/Login/Login", loginInfo, callback);
		}
	}
}
