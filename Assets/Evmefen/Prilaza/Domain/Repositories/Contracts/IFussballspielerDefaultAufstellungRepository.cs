/*
 * Adds no members; gives the default lineup its own interface type.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IFussballspielerDefaultAufstellungRepository : IFussballspielerAufstellungRepository
    {
    }
}
