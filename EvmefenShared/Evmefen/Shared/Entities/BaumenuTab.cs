/*
 * One build-menu tab: display data plus an ordered list of building unique ids. It can report a
 * building's position on the tab and validate the ids against the package's buildings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
	[Serializable]
	[DataContract]
	public class BaumenuTab
	{
		public BaumenuTab()
		{
			Gebaeude = new List<string>();
		}

		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Icon { get; set; }
		[DataMember]
		public string Tooltip { get; set; }
		[DataMember]
		public List<string> Gebaeude { get; set; }

		/// <summary>
		/// The display order is the building's index in Gebaeude, and -1 means the id is not on
		/// this tab. If an id appears more than once, the first index is returned.
		/// </summary>
		public int GetDisplayOrder(string buildingUniqueId)
		{
			for (var i = 0; i < Gebaeude.Count; i++)
				if (Gebaeude[i].Equals(buildingUniqueId))
					return i;
			return -1;
		}

		/// <summary>
		/// Each listed id must match a building in AllGebaeude, and that building must have at
		/// least one BauLimitierung entry. The first violation is returned as a message; otherwise
		/// the result is an empty string.
		/// </summary>
		public string HasError(DatapackageErrorHandling datapackageErrorHandling)
		{
			foreach (var gebaeudeId in Gebaeude)
			{
				var gebaeude = datapackageErrorHandling.AllGebaeude.FirstOrDefault(x => x.UniqueId == gebaeudeId);
				if (gebaeude == null)
				{
					return $"BaumenuTab {Id}: Error gebaeude mit Id {gebaeudeId} existiert nicht.";
				}

				if (gebaeude.BauLimitierung.Count == 0)
				{
					return $"BaumenuTab {Id}: Error gebaeude mit Id {gebaeudeId} hat keine Baulimitierung.";
				}
			}

			return string.Empty;
		}
	}
}
