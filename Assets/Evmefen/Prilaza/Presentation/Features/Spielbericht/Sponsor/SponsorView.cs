/*
 * Sponsor view whose only action, Skip, posts SponsorEvents.Skip to the event system.
 */
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Sponsor
{
    public class SponsorView : BaseView
    {
        public SponsorView()
        {

        }

        public void Skip()
        {
            EventSystem.Notify(SponsorEvents.Skip);
        }
    }
}
