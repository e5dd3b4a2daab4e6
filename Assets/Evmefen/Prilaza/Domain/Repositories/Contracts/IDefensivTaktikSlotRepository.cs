/*
 * Adds no members; gives defensive slots their own type beside ITaktikSlotRepository.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IDefensivTaktikSlotRepository : ITaktikSlotRepository
    {
    }
}
