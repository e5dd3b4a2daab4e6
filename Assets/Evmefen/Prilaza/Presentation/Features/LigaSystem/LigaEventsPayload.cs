/*
 * Carries a LigaEvents value and an optional SpielTag; setters are private, and the one-argument
 * constructor leaves SpielTag at 0.
 */
namespace Evmefen.Prilaza.Presentation.Features.LigaSystem
{
    public class LigaEventsPayload
    {
        public LigaEventsPayload(LigaEvents ev)
        {
            Event = ev;
        }

        public LigaEventsPayload(LigaEvents ev, int spielTag)
            : this(ev)
        {
            SpielTag = spielTag;
        }

        public LigaEvents Event { get; private set; }
        public int SpielTag { get; private set; }
    }
}
