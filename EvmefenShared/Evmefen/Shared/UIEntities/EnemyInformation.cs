/*
 * Carries what the UI is given about an opponent: Elo value, ids, next cost, line-up, special
 * actions, team, Spielsystem, friendly wins and name. The constructor creates empty collections so
 * that they are not null on new instances. DataContractSerializer skips the constructor, so
 * deserialized instances get these collections only from the data.
 */
using System;
using System.Collections.Generic;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities.Items;
using System.Runtime.Serialization;

namespace Evmefen.Shared.UIEntities
{
	[DataContract]
	[Serializable]
	public class EnemyInformation
	{
		public EnemyInformation ()
		{
			// A capacity of 11 only pre-allocates space. The collections start empty and can still
			// grow past 11 entries.
			CurrentAufstellung = new Dictionary<Fussballspielerposition, Guid> (11);
			CurrentSpezialaktionen = new Dictionary<Fussballspielerposition, long> (11);
			Team = new List<SpielberichtFussballspieler> (11);
		}

		#region EloValue

		[DataMember]
		public Int32 EloValue { get; set; }

		#endregion

		#region Id

		/// <summary>
		/// MatchId and Id are separate Guids, and nothing here links them.
		/// </summary>
		[DataMember]
		public Guid MatchId { get; set; }

		[DataMember]
		public Guid Id { get; set; }

		#endregion

		/// <summary>
		/// NextCost gets no default, so it is 0 on a new instance.
		/// </summary>
		[DataMember]
		public Int32 NextCost { get; set; }

		#region CurrentAufstellung

		[DataMember]
		public Dictionary<Fussballspielerposition, Guid> CurrentAufstellung { get; set; }

		#endregion

		#region CurrentSpezialaktionen

		/// <summary>
		/// This dictionary is keyed by position like CurrentAufstellung, but nothing here keeps the
		/// two key sets in step.
		/// </summary>
		[DataMember]
		public Dictionary<Fussballspielerposition, Int64> CurrentSpezialaktionen { get; set; }

		#endregion

		#region Team

		[DataMember]
		public List<SpielberichtFussballspieler> Team { get; set; }

		#endregion

		#region CurrentSpielsystem

		[DataMember]
		public Spielsystem CurrentSpielsystem { get; set; }

		#endregion
		#region GewonneneFreundschaftsspiele

		[DataMember]
		public Int32 GewonneneFreundschaftsspiele { get; set; }

		#endregion

		[DataMember]
		public String Name { get; set; }

	}
}
