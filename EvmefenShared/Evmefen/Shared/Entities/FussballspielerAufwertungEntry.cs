/*
 * Serializable requirements and rewards for one upgrade step: the experience and training points
 * needed, the club-level points and the step's cost.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
	[Serializable]
	[DataContract]
	public class FussballspielerAufwertungEntry
	{
		[DataMember]
		public int BenoetigteErfahrungspunkte { get; set; }
		[DataMember]
		public int BenoetigteTrainingspunkte { get; set; }
		[DataMember]
		public int ClubLevelPunkte { get; set; }
		[DataMember]
		public int Aufsteigskosten { get; set; }
	}
}
