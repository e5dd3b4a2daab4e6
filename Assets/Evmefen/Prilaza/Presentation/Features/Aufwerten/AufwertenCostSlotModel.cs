/*
 * One upgrade cost entry: which ZwischenItem is required, how many are needed and how many are in
 * the inventory.
 */
using Evmefen.Shared.Entities.Items;

namespace Evmefen.Prilaza.Presentation.Features.Aufwerten
{
    public class AufwertenCostSlotModel
    {
        public int NeededAmount;
        public int AmountInInventory;
        public ZwischenItem Item;
    }
}
