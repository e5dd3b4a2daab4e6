/*
 * Client for lootbox endpoints; both methods route through BackendProxy.SendRequest and return the
 * typed response by callback.
 */
namespace Evmefen.Shared.Services
{
	using Evmefen.Shared.Rest;
	using Evmefen.Shared.UIEntities;
	using System;

	public class LootboxProxy : BackendProxy, ILootboxProxy
	{
		public void Claim(long instanceId, Action<Response<LootboxContent>> callback)
		{
			this.SendRequest("/Lootbox/Claim", instanceId, callback);
		}

		public void GetLastClublevelup(Action<Response<LootboxContent>> callback)
		{
			// No input is needed, so string.Empty is serialized as the body and TBody is string.
			this.SendRequest("/Lootbox/GetLastClublevelup", string.Empty, callback);
		}
	}
}
