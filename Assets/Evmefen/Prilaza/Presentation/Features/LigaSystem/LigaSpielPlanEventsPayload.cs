/*
 * Carries a league schedule event together with an optional match day; the one-argument
 * constructor leaves SpielTag at zero, so zero also stands for no day given.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.LigaSystem
{
    public class LigaSpielPlanEventsPayload
    {
        public LigaSpielPlanEventsPayload(LigaSpielPlanEvents ev)
        {
            Event = ev;
        }

        public LigaSpielPlanEventsPayload(LigaSpielPlanEvents ev, int spielTag) : this(ev) {
            SpielTag = spielTag;
        }

        public LigaSpielPlanEvents Event { get; private set; }

        public int SpielTag { get; private set; }
    }
}
