/*
 * Pairs the sponsor view with the base controller and adds no behaviour of its own.
 */
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Sponsor
{
    public class SponsorController : BaseController<SponsorView>
    {
        public SponsorController()
        {

        }
    }
}
