using Evmefen.Prilaza.Domain.Entities;
namespace Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails
{
    /// <summary>
    /// Each constructor sets Event and only one payload, so the other payload stays null. Handlers
    /// must read the payload that matches the event.
    /// </summary>
    public class FussballspielerDetailsEventPayload
    {
        public FussballspielerDetailsEvent Event;
        public FaehigkeitsslotWrapper FaehigkeitsslotWrapperPayload;
        public FussballspielerCandidate CandidatePayload;

        public FussballspielerDetailsEventPayload(FussballspielerDetailsEvent @event, FaehigkeitsslotWrapper payload)
        {
            Event = @event;
            FaehigkeitsslotWrapperPayload = payload;
        }

        public FussballspielerDetailsEventPayload(FussballspielerDetailsEvent @event, FussballspielerCandidate candidatePayload)
        {
            Event = @event;
            CandidatePayload = candidatePayload;
        }
    }
}
