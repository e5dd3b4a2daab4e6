/*
 * Serializable unlock record listing the building ids tied to a club level. The list is created
 * empty on construction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
	[Serializable]
	[DataContract]
	public class GebaeudeFreischaltung
	{
		public GebaeudeFreischaltung()
        {
			Gebaeude = new List<string>();
        }

		[DataMember]
		public List<string> Gebaeude { get; set; }
		[DataMember]
		public int Clublevel { get; set; }
    }
}
