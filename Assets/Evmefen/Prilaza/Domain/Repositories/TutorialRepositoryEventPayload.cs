/*
 * Pairs a TutorialRepositoryEvent with an optional ScreenTyp; the one-argument constructor leaves
 * ScreenTyp at its enum default.
 */
using Evmefen.Shared.Entities;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public class TutorialRepositoryEventPayload
    {
        public TutorialRepositoryEventPayload(TutorialRepositoryEvent @event)
        {
            Event = @event;
        }

        public TutorialRepositoryEventPayload(TutorialRepositoryEvent @event, ScreenTyp typ)
            : this(@event)
        {
            ScreenTyp = typ;
        }

        public TutorialRepositoryEvent Event;

        public ScreenTyp ScreenTyp;
    }
}
