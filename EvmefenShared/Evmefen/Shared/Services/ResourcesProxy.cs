/*
 * Client for resource endpoints, built on BackendProxy.SendRequest; the result body is only
 * deserialized when the server answers with HTTP 200, so callbacks must check HttpCode before
 * reading Body.
 */
namespace Evmefen.Shared.Services
{
	using Evmefen.Shared.Entities;
	using Evmefen.Shared.Enums;
	using Evmefen.Shared.Rest;
	using System;
	using System.Collections.Generic;

	public class ResourcesProxy : BackendProxy, IResourcesProxy
	{
		public void GetResources(Action<Response<List<Resource>>> callback)
		{
			this.SendRequest("/Resources/GetResources", string.Empty, callback);
		}

		public void GetResource(ResourceType type, Action<Response<int>> callback)
		{
			this.SendRequest("/Resources/GetResource", type, callback);
		}

		public void BuyNeededCashByGold(Resource neededCash, Action<Response<List<Resource>>> callback)
		{
			this.SendRequest("/Resources/BuyNeededCashByGold", neededCash, callback);
		}
	}
}
