/*
 * Carries Elo settings as a data contract; new instances start at 1200 and 60, but deserialization
 * skips the constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
	[DataContract]
	[Serializable]
	public class EloConfig
	{
		public EloConfig ()
		{
			StartValue = 1200;
			WeightingFactor = 60;
		}

		#region StartValue

		[DataMember]
		public Int32 StartValue { get; set; }

		#endregion

		#region WeightingFactor

		[DataMember]
		public Int32 WeightingFactor { get; set; }

		#endregion
	}
}
