/*
 * Adds no members; gives offensive slots their own type beside ITaktikSlotRepository.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IOffensivTaktikSlotRepository : ITaktikSlotRepository
    {
    }
}
