/*
 * Contract with one parameterless call that returns a string.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IStoreUrlRepository
    {
        string Get();
    }
}
