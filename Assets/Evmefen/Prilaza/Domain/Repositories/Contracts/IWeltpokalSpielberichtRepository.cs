/*
 * Adds no members; gives Weltpokal Spielberichte their own interface type.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IWeltpokalSpielberichtRepository : ISpielberichtRepository
    {
    }
}
