using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using System;

namespace Evmefen.Prilaza.Presentation.Features.FussballspielerPromotion
{
    public class FussballspielerPromotionController : BaseController<FussballspielerPromotionView>
    {
        TKTapRecognizer tapRecognizer;

        public void Init(FussballspielerCandidate candidate)
        {
            base.Init();

            view.Init(candidate);
            Show();

            // Each tap goes to view.Skip. The first tap ends the animation and the next one closes
            // the screen.
            RegisterTap();
        }

        public override void Exit(Action onExitEnded)
        {
            // Unregisters the recognizer added in RegisterTap. Otherwise TouchKit keeps it, and
            // later taps would still call Skip on this view.
            TouchKit.removeGestureRecognizer(tapRecognizer);

            base.Exit(onExitEnded);
        }

        void RegisterTap()
        {
            tapRecognizer = new TKTapRecognizer();
            tapRecognizer.gestureRecognizedEvent += (TKTapRecognizer r) =>
            {
                view.Skip();
            };
            TouchKit.addGestureRecognizer(tapRecognizer);
        }
    }
}
