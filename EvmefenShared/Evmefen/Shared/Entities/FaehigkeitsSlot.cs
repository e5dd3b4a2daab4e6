/*
 * Serializable state of one slot, including the player-strength threshold. A new slot starts with
 * Faehigkeit 0, zero Faehigkeitspunkte and level 1.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
	[Serializable]
	[DataContract]
	public class FaehigkeitsSlot
	{
		public FaehigkeitsSlot()
		{
			Faehigkeit = 0;
			Faehigkeitspunkte = 0;
			Faehigkeitslevel = 1;
		}

		[DataMember]
		public int FreischaltungSpielerstaerke { get; set; }
		[DataMember]
		public long Faehigkeit { get; set; }
		[DataMember]
		public int Faehigkeitspunkte { get; set; }
		[DataMember]
		public int Faehigkeitslevel { get; set; }
	}
}
