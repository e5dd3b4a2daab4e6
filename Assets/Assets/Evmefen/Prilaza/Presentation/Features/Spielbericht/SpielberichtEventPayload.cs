/*
 * Carries one SpielberichtEvents value together with a flag that says whether it belongs to a
 * replay.
 */
using Evmefen.Prilaza.Application;

namespace Assets.Evmefen.Prilaza.Presentation.Features.Spielbericht
{
    public class SpielberichtEventPayload
    {
        public SpielberichtEvents Event;
        public bool IsReplay;

        public SpielberichtEventPayload(SpielberichtEvents @event, bool replay)
        {
            this.Event = @event;
            this.IsReplay = replay;
        }
    }
}
