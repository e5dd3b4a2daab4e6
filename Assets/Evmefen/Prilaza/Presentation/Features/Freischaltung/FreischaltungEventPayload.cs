/*
 * Carries an unlock event kind and, if given, the building wrapper it concerns. The one-argument
 * constructor leaves Wrapper null, which is how the not-enough-cash event is sent.
 */
namespace Evmefen.Prilaza.Presentation.Features.Freischaltung
{
    using Evmefen.Prilaza.Domain.Entities;

    public class FreischaltungEventPayload
    {
        public FreischaltungEvents Events;

        public GebaeudeWrapper Wrapper;

        public FreischaltungEventPayload(FreischaltungEvents events)
        {
            this.Events = events;
        }

        public FreischaltungEventPayload(FreischaltungEvents events, GebaeudeWrapper wrapper) : this(events)
        {
            this.Wrapper = wrapper;
        }
    }
}
