/*
 * Keeps one BuildingStateView per building instance id so that views can be found from a
 * GebaeudeWrapper or from a raw id. ClearCache empties the whole map.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;

namespace Evmefen.Prilaza.Platform
{
	/// <summary>
	/// The building views on the club grounds, by their building instance.
	/// </summary>
	public class BuildingViewProvider : IBuildingViewProvider
	{
		private readonly Dictionary<long, BuildingStateView> buildings = new Dictionary<long, BuildingStateView>();

		public void AddBuilding(BuildingStateView view)
		{
			// Uses the indexer rather than Add, so a second view with the same GebaeudeInstanceId
			// replaces the first instead of throwing.
			this.buildings[view.GebaeudeInstanceId] = view;
		}

		public BuildingStateView GetBuilding(GebaeudeWrapper gebaeudeWrapper)
		{
			return this.GetBuilding(gebaeudeWrapper.GebaeudeInstanceId);
		}

		public BuildingStateView GetBuilding(long instanceId)
		{
			BuildingStateView view;
			// An id that was never added, or that was removed by ClearCache, gives null rather
			// than an exception.
			return this.buildings.TryGetValue(instanceId, out view) ? view : null;
		}

		public void ClearCache()
		{
			this.buildings.Clear();
		}
	}
}
