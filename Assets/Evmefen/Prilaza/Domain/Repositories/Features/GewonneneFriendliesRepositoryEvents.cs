/*
 * Enum with one member, GewonneneFriendliesChanged, whose value is 0.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Features
{
    public enum GewonneneFriendliesRepositoryEvents
    {
        GewonneneFriendliesChanged
    }
}
