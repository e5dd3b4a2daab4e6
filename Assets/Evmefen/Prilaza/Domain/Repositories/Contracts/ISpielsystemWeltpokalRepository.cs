/*
 * Adds no members; gives the Weltpokal Spielsystem its own interface type.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface ISpielsystemWeltpokalRepository : ISpielsystemRepository
    {
    }
}
