/*
 * Adds no members; gives the Weltpokal lineup its own interface type.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IFussballspielerWeltpokalAufstellungRepository : IFussballspielerAufstellungRepository
    {
    }
}
