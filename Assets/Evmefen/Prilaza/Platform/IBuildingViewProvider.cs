/*
 * Registers BuildingStateView objects and fetches them back by GebaeudeWrapper or by long instance
 * id, with ClearCache as a separate reset call.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;


namespace Evmefen.Prilaza.Platform
{
	public interface IBuildingViewProvider
	{
		void AddBuilding(BuildingStateView view);
		BuildingStateView GetBuilding(GebaeudeWrapper gebaeudeWrapper);
		BuildingStateView GetBuilding(long instanceId);
		void ClearCache();
	}
}
