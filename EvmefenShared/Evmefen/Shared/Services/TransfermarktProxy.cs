/*
 * Client for Transfermarkt endpoints; the buy and sell calls send a single Guid as body, and the
 * listing call sends string.Empty.
 */
namespace Evmefen.Shared.Services
{
	using Evmefen.Shared.Entities;
	using Evmefen.Shared.Entities.Transfermarkt;
	using Evmefen.Shared.Rest;
	using Evmefen.Shared.RestEntity;
	using System;

	public class TransfermarktProxy : BackendProxy, ITransfermarktProxy
	{
		public void GetNewAngeboteForFree(Action<Response<TransfermarktAngebote>> callback)
		{
			this.SendRequest("/Transfermarkt/GetNewAngeboteForFree", string.Empty, callback);
		}

		public void KaufeFussballspieler(Guid id, Action<Response<KaufeFussballspielerResponse>> callback)
		{
			this.SendRequest("/Transfermarkt/KaufeFussballspieler", id, callback);
		}

		/// <summary>
		/// Here TResult is Resource, so the callback receives a Resource deserialized from a 200
		/// reply.
		/// </summary>
		public void VerkaufeFussballspieler(Guid id, Action<Response<Resource>> callback)
		{
			this.SendRequest("/Transfermarkt/VerkaufeFussballspieler", id, callback);
		}
	}
}
