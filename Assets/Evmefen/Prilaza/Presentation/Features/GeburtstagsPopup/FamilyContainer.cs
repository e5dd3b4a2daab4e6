/*
 * A plain holder that pairs two player candidates as father and son, with no logic.
 */
namespace Evmefen.Prilaza.Presentation.Features.GeburtstagsPopup
{
    using Evmefen.Prilaza.Domain.Entities;

    public class FamilyContainer
    {
        public FussballspielerCandidate Father;
        public FussballspielerCandidate Son;
    }
}
