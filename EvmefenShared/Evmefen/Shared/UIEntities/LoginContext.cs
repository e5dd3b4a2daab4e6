/*
 * Gathers into one serializable object the club state that the client receives after the login:
 * user identity and server time, resources, team and match plans, Liga, Weltpokal, the grounds
 * with their buildings, shop offers and tutorial progress. Each group sits in its own region, and
 * every property is a data member, so all of it travels in the one message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evmefen.Backend.ActorBackend.Interfaces.Entities;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Ligasystem;
using Evmefen.Shared.Entities.SpecialOffers;
using Evmefen.Shared.Entities.Transfermarkt;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.Entities.Weltpokal;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.UIEntities
{
	/// <summary>
	/// Everything the client needs of the user's club after the login.
	/// </summary>
	[DataContract]
	[Serializable]
	public class LoginContext
	{
		#region User

		[DataMember]
		public Guid UserId { get; set; }

		/// <summary>
		/// A plain string, the same kind that ChangeTutorialProgressRequest may carry in place of
		/// the team name.
		/// </summary>
		[DataMember]
		public String SupportId { get; set; }

		[DataMember]
		public String TeamName { get; set; }

		[DataMember]
		public DateTime ServerTimeInUtc { get; set; }

		#endregion

		#region Resources

		[DataMember]
		public Int32 FamePunkte { get; set; }

		[DataMember]
		public Int32 Cash { get; set; }

		[DataMember]
		public Int32 Coins { get; set; }

		[DataMember]
		public Inventar Inventar { get; set; }

		[DataMember]
		public Tracking Tracking { get; set; }

		#endregion

		#region Team

		[DataMember]
		public List<Fussballspieler> Team { get; set; }

		[DataMember]
		public Trainingsstate Trainingsstate { get; set; }

		/// <summary>
		/// Normal and Weltpokal matches each get their own plan; Liga plans sit apart in
		/// LigaMatchplan.
		/// </summary>
		[DataMember]
		public Matchplan DefaultMatchplan { get; set; }

		[DataMember]
		public Matchplan WeltpokalMatchplan { get; set; }

		/// <summary>
		/// Liga match plans keyed by an int; the indexer throws KeyNotFoundException for a missing
		/// key, so look keys up with TryGetValue.
		/// </summary>
		[DataMember]
		public Dictionary<Int32, Matchplan> LigaMatchplan { get; set; }

		#endregion

		#region Liga

		[DataMember]
		public Int32 LigaLevel { get; set; }

		[DataMember]
		public BelohnungsTyp CurrentLigaBelohnung { get; set; }

		[DataMember]
		public LigaHistoryEntry PreviousHistoryEntry { get; set; }

		/// <summary>
		/// The current and the previous Liga, the same pair that LigaUpdate carries.
		/// </summary>
		[DataMember]
		public Liga CurrentLiga { get; set; }

		[DataMember]
		public Liga PreviousLiga { get; set; }

		#endregion

		#region Weltpokal

		[DataMember]
		public WeltpokalUser WeltpokalUser { get; set; }

		#endregion

		#region Vereinsgelaende

		[DataMember]
		public MapState Vereinsgelaende { get; set; }

		/// <summary>
		/// Building instances keyed by a long id, the same type that the building requests send as
		/// GebaeudeInstanceId.
		/// </summary>
		[DataMember]
		public Dictionary<Int64, GebaeudeInstance> GebaeudeInstances { get; set; }

		[DataMember]
		public LootboxStates LootboxStates { get; set; }

		[DataMember]
		public List<String> AvailableBaumenuGebaeude { get; set; }

		[DataMember]
		public ItemFreischaltung ItemFreischaltung { get; set; }

		#endregion

		#region Shop

		[DataMember]
		public IngameShopFreischaltung IngameShop { get; set; }

		[DataMember]
		public TransfermarktAngebote TransfermarktAngebote { get; set; }

		[DataMember]
		public SpecialOffersState SpecialOffers { get; set; }

		#endregion

		[DataMember]
		public TutorialProgress TutorialProgress { get; set; }
	}
}
