/*
 * Event message for building repository changes. The one-argument constructor leaves Wrapper null;
 * the two-argument constructor also sets the affected building wrapper.
 */
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Presentation.Features
{
    public class GebaeudeRepositoryEventsPayload
    {
        public GebaeudeRepositoryEvents Event;
        public GebaeudeWrapper Wrapper;

        public GebaeudeRepositoryEventsPayload(GebaeudeRepositoryEvents @event)
        {
            Event = @event;
        }

        public GebaeudeRepositoryEventsPayload(GebaeudeRepositoryEvents @event, GebaeudeWrapper wrap) : this(@event)
        {
            Wrapper = wrap;
        }
    }
}
