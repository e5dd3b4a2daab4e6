/*
 * Client for the server info endpoint; the request object is serialized as the body and the reply
 * returned by callback.
 */
namespace Evmefen.Shared.Services
{
	using Evmefen.Shared.Rest;
	using Evmefen.Shared.RestEntity;
	using System;

	public class ServerInfoProxy : BackendProxy, IServerInfoProxy
	{
		public void GetServerInfo(ServerInfoRequest serverInfoRequest, Action<Response<ServerInfoResponse>> callback)
		{
			this.SendRequest("/ServerInfo/GetServerInfo", serverInfoRequest, callback);
		}
	}
}
