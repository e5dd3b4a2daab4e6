/*
 * Marker type used to find lootbox buildings by component type.
 */
namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class LootboxBuildingStateView : BuildingStateView
    {
    }
}
