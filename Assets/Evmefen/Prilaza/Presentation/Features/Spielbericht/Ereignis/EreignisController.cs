/*
 * Forwards match-event requests to its EreignisView, which shows a red card, a yellow card or a
 * goal, and starts the view's automatic close timer.
 */
using Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature;
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Ereignis
{
    public class EreignisController : BaseController<EreignisView>
    {
        public void Init(SpielzugResult result)
        {
            // The result argument is not read; only the base initialisation runs.
            base.Init();
        }

        public void StartSkipTimer()
        {
            // The coroutine runs on this controller, so Unity stops it if this controller's object
            // is disabled or destroyed before the delay ends.
            StartCoroutine(view.StartSkipTimer());
        }

        public void ShowRoteKarte(Shared.Entities.SpielberichtFussballspieler fouler, int minute, bool isHeimKarte)
        {
            view.ShowRoteKarte(fouler, minute, isHeimKarte);
        }

        public void ShowGelbeKarte(Shared.Entities.SpielberichtFussballspieler fouler, int minute, bool isHeimKarte)
        {
            view.ShowGelbeKarte(fouler, minute, isHeimKarte);
        }

        public void ShowTor(Shared.Entities.SpielberichtFussballspieler torSchuetze, int heimTore, int auswaertsTore, int minute, bool isHeimTor)
        {
            view.ShowTor(torSchuetze, heimTore, auswaertsTore, minute, isHeimTor);
        }
    }
}
