/*
 * Adds no members; gives the default Spielsystem its own interface type.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface ISpielsystemDefaultRepository : ISpielsystemRepository
    {
    }
}
