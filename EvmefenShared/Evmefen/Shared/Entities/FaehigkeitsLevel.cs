/*
 * Serializable per-level data for an ability: effect strength, upgrade cost, upgrade points and
 * the club-level points awarded.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
	[Serializable]
	[DataContract]
	public class FaehigkeitsLevel
	{
		[DataMember]
		public int Effektstaerke { get; set; }
		[DataMember]
		public int UpgradeKosten { get; set; }
		[DataMember]
		public int UpgradePunkte { get; set; }
		[DataMember]
		public int BelohungClublevelPunkte { get; set; }
	}
}
