/*
 * Client for the Weltpokal endpoints. Every method passes a fixed path to
 * BackendProxy.SendRequest, so each request is serialized, filtered and published both as IRequest
 * and as its concrete Request type before sending, and its response is filtered and published the
 * same way before the callback. Calls without input send string.Empty as body.
 */
namespace Evmefen.Shared.Services
{
	using Evmefen.Shared.Entities;
	using Evmefen.Shared.Entities.Weltpokal;
	using Evmefen.Shared.Entities.Weltpokal.Matchmaking;
	using Evmefen.Shared.Rest;
	using Evmefen.Shared.RestEntity;
	using System;
	using Evmefen.Shared.UIEntities;

	public class WeltpokalProxy : BackendProxy, IWeltpokalProxy
	{
		public void GetWeltpokalGegenspieler(Action<Response<WeltpokalGegenspieler>> callback)
		{
			// String.Empty makes TBody string; the reply is deserialized into
			// WeltpokalGegenspieler only when the code is 200.
			this.SendRequest("/Weltpokal/GetWeltpokalGegenspieler", string.Empty, callback);
		}

		public void StartWeltpokalSpiel(Action<Response<Spielbericht>> callback)
		{
			this.SendRequest("/Weltpokal/StartWeltpokalSpiel", string.Empty, callback);
		}

		public void BuyZusatzSpiel(Action<Response<WeltpokalGegenspieler>> callback)
		{
			this.SendRequest("/Weltpokal/BuyZusatzSpiel", string.Empty, callback);
		}

		public void GetWeltpokalRangliste(Action<Response<WeltpokalRangliste>> callback)
		{
			this.SendRequest("/Weltpokal/GetWeltpokalRangliste", string.Empty, callback);
		}

		public void ClaimWeltpokalZielBelohnung(ClaimWeltpokalZielRequest request, Action<Response<WeltpokalZielBelohnung>> callback)
		{
			this.SendRequest("/Weltpokal/ClaimWeltpokalZielBelohnung", request, callback);
		}

		public void WeltpokalSaisonAbschliessen(Action<Response<WeltpokalGegenspieler>> callback)
		{
			this.SendRequest("/Weltpokal/WeltpokalSaisonAbschliessen", string.Empty, callback);
		}

		public void GetWeltpokalMatchplan(Action<Response<Matchplan>> callback)
		{
			this.SendRequest("/Weltpokal/GetWeltpokalMatchplan", string.Empty, callback);
		}

		/// <summary>
		/// These three setters use the same request and result types as the matching TeamProxy
		/// setters and differ only in path, so both proxies serialize identical body shapes.
		/// </summary>
		public void SetWeltpokalAufstellung(ChangeFussballspielerAufstellungRequest request, Action<Response<SetAufstellungResult>> callback)
		{
			this.SendRequest("/Weltpokal/SetWeltpokalAufstellung", request, callback);
		}

		public void SetWeltpokalTaktikItem(ChangeTaktikItemRequest changeTaktikItemRequest, Action<Response<bool>> callback)
		{
			this.SendRequest("/Weltpokal/SetWeltpokalTaktikItem", changeTaktikItemRequest, callback);
		}

		public void SetWeltpokalSpielsystem(ChangeSpielsystemRequest request, Action<Response<SetSpielsystemResult>> callback)
		{
			this.SendRequest("/Weltpokal/SetWeltpokalSpielsystem", request, callback);
		}
	}
}
