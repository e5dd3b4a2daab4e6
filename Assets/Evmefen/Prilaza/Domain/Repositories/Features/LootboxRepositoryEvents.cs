/*
 * Five members numbered 0 to 4 in order, from LootboxAufladungFinished to
 * AllLootboxesCollectedInOneGo.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Features
{
    public enum LootboxRepositoryEvents
    {
        LootboxAufladungFinished,
        LootboxClaimed,
        LootboxAdded,
        IncreaseOeffnungsBedingungen,
        AllLootboxesCollectedInOneGo
    }
}
