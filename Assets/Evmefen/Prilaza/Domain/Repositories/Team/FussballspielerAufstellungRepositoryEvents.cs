/*
 * Enum with the single member CacheUpdated, whose value is 0.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Team
{
    public enum FussballspielerAufstellungRepositoryEvents
    {
        CacheUpdated
    }
}
