/*
 * Enum with one member, MatchStarted, whose value is 0.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Features
{
    public enum SpielberichtRepositoryEvents
    {
        MatchStarted
    }
}
