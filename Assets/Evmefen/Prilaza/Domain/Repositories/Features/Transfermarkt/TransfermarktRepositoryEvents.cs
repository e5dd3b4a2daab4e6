/*
 * NewAngeboteAbgeholt is 0 and NewAngeboteAvailable is 1.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Features.Transfermarkt
{
    public enum TransfermarktRepositoryEvents
    {
        NewAngeboteAbgeholt,
        NewAngeboteAvailable
    }
}
