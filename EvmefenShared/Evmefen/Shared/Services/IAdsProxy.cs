/*
 * An interface with no members, so any class can implement it.
 */
namespace Evmefen.Shared.Services
{
    public interface IAdsProxy
    {
    }
}
