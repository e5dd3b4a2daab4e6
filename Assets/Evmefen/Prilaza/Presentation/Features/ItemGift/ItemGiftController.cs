/*
 * Shows the gift view for one lootbox content and lets any tap skip it: Init hands the content to
 * the view, shows it, then registers a touch recognizer whose event calls the view's Skip.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Framework.Presentation;
using System;

namespace Evmefen.Prilaza.Presentation.Features.ItemGift
{
    public class ItemGiftController : BaseController<ItemGiftView>
    {
        private TKTapRecognizer tapRecognizer;

        public ItemGiftController()
            : base()
        {
        }

        public void Init(LootboxContentWrapper lootboxContent)
        {
            base.Init();
            view.Init(lootboxContent);
            Show();

            RegisterTap();
        }

        public override void Exit(Action onExitEnded)
        {
            // The recognizer is removed before the base exit so taps during or after exiting no
            // longer reach Skip.
            TouchKit.removeGestureRecognizer(tapRecognizer);
            base.Exit(onExitEnded);
        }

        private void RegisterTap()
        {
            tapRecognizer = new TKTapRecognizer();
            tapRecognizer.gestureRecognizedEvent += r =>
            {
                view.Skip();
            };

            TouchKit.addGestureRecognizer(tapRecognizer);
        }
    }
}
