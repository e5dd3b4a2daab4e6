/*
 * Two members, with NewOffer as 0 and OfferExpired as 1.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Features
{
    public enum SpecialOfferRepositoryEvents
    {
        NewOffer,
        OfferExpired
    }
}
