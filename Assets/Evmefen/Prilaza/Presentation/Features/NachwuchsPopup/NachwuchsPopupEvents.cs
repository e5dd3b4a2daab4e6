/*
 * Lists the events the young-player popup can raise, with a payload class carrying one event that
 * is read-only after construction.
 */
namespace Evmefen.Prilaza.Presentation.Features.NachwuchsPopup
{
    public enum NachwuchsPopupEvents
    {
        ShowFussballspielerPromotionCard,
        NachwuchsspielerClaimed,
        NachwuchsspielerClaimCompleted
    }

    public class NachwuchsPopupEventsPayload
    {
        public NachwuchsPopupEventsPayload(NachwuchsPopupEvents ev)
        {
            Event = ev;
        }

        public NachwuchsPopupEvents Event { get; private set; }
    }
}
