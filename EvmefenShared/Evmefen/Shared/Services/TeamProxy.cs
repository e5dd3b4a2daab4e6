/*
 * Client for the team endpoints. Each method only fixes a path and a body type;
 * BackendProxy.SendRequest serializes the body, runs the request filters and publishes the
 * request, then on reply deserializes a 200 body, runs the response filters and publishes the
 * response before the callback runs. Methods without input send string.Empty, so TBody becomes
 * string.
 */
namespace Evmefen.Shared.Services
{
	using Evmefen.Shared.Entities;
	using Evmefen.Shared.Enums;
	using Evmefen.Shared.Rest;
	using Evmefen.Shared.RestEntity;
	using System;
	using System.Collections.Generic;
	using Evmefen.Shared.UIEntities;

	public class TeamProxy : BackendProxy, ITeamProxy
	{
		public void Get(Action<Response<List<Fussballspieler>>> callback)
		{
			this.SendRequest("/Team/Get", string.Empty, callback);
		}

		/// <summary>
		/// The result is a dictionary keyed by Fussballspielerposition; on a non-200 reply Body is
		/// not deserialized and stays null.
		/// </summary>
		public void GetAufstellung(Action<Response<Dictionary<Fussballspielerposition, Guid>>> callback)
		{
			this.SendRequest("/Team/GetAufstellung", string.Empty, callback);
		}

		public void GetSpielsystem(Action<Response<long>> callback)
		{
			this.SendRequest("/Team/GetSpielsystem", string.Empty, callback);
		}

		public void GetSpezialaktionen(Action<Response<Dictionary<Fussballspielerposition, long>>> callback)
		{
			this.SendRequest("/Team/GetSpezialaktionen", string.Empty, callback);
		}

		public void GetSpezialaktion(Fussballspielerposition position, Action<Response<long>> callback)
		{
			// The position enum value itself is the body, serialized by the injected
			// IJSONSerializer.
			this.SendRequest("/Team/GetSpezialaktion", position, callback);
		}

		public void SetSpielsystem(ChangeSpielsystemRequest spielsystemRequest, Action<Response<SetSpielsystemResult>> callback)
		{
			this.SendRequest("/Team/SetSpielsystem", spielsystemRequest, callback);
		}

		public void SetTaktikItem(ChangeTaktikItemRequest changeTaktikItemRequest, Action<Response<bool>> callback)
		{
			this.SendRequest("/Team/SetTaktikItem", changeTaktikItemRequest, callback);
		}

		public void SetAufstellung(ChangeFussballspielerAufstellungRequest aufstellung, Action<Response<SetAufstellungResult>> callback)
		{
			this.SendRequest("/Team/SetAufstellung", aufstellung, callback);
		}

		public void SetClubname(string clubname, Action<Response<SetClubnameResult>> callback)
		{
			this.SendRequest("/Team/SetClubname", clubname, callback);
		}

		/// <summary>
		/// This and the next two methods send the whole Guid list in one request, so even an empty
		/// list still makes one call.
		/// </summary>
		public void GeburtstageAbholen(List<Guid> fussballspielerGuids, Action<Response<List<Fussballspieler>>> callback)
		{
			this.SendRequest("/Team/GeburtstageAbholen", fussballspielerGuids, callback);
		}

		public void KarriereVerlaengern(List<Guid> fussballspielerGuids, Action<Response<bool>> callback)
		{
			this.SendRequest("/Team/KarriereVerlaengern", fussballspielerGuids, callback);
		}

		public void GetFussballspielerKarriereEnde(List<Guid> fussballspielerGuids, Action<Response<List<Fussballspieler>>> callback)
		{
			this.SendRequest("/Team/GetFussballspielerKarriereEnde", fussballspielerGuids, callback);
		}
	}
}
