/*
 * Published message pairing a lootbox repository event with its building instance id.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Features
{
    public class LootboxRepositoryEventPayload
    {
        public LootboxRepositoryEvents Event { get; set; }
        public long GebaeudeInstanceId { get; set; }
    }
}
