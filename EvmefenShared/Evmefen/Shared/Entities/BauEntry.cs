/*
 * Serializable data record that pairs a required club level and a Resource cost with a club-level
 * reward.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
	[Serializable]
	[DataContract]
	public class BauEntry
	{
		[DataMember]
		public int VorbedinungClublevel { get; set; }
		[DataMember]
		public Resource Cost { get; set; }
		[DataMember]
		public int ClublevelBelohnung { get; set; }
	}
}
