/*
 * Holds the ordered list of build-menu tabs. It can find which tab lists a given building id. It
 * validates the tabs in order and stops at the first error message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;

namespace Evmefen.Shared.Entities
{
	[Serializable]
	[DataContract]
	public class Baumenu : IErrorHandling
	{
		public Baumenu()
		{
			Tabs = new List<BaumenuTab>();
		}

		[DataMember]
		public List<BaumenuTab> Tabs { get; set; }

		/// <summary>
		/// Returns the index of the first tab whose Gebaeude list contains the id, or -1 when no
		/// tab does.
		/// </summary>
		public int GetTabIndexOfBuilding(string buildingId)
		{
			for (var i = 0; i < Tabs.Count; i++)
				if (Tabs[i].Gebaeude.Contains(buildingId))
					return i;
			return -1;
		}

		public string HasError(DatapackageErrorHandling datapackageErrorHandling)
		{
			var error = string.Empty;

			// An empty string from a tab means it is valid, so the loop continues. The first
			// non-empty message ends the loop and is returned.
			foreach (var tab in Tabs)
			{
				error = tab.HasError(datapackageErrorHandling);
				if (!string.IsNullOrEmpty(error))
				{
					break;
				}
			}

			return error;
		}
	}
}
