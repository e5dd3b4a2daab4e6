/*
 * Shows a special offer's header, discount and price texts and a repeating countdown to the
 * offer's end. Init stores the wrapper and starts the countdown only if time remains, then fills
 * the labels. Each tick re-reads the remaining time from the wrapper. At zero the countdown is
 * stopped and an OnOfferExpired payload is raised, and OnBuyClicked raises the buy payload through
 * the same IoC event system.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.SpecialOffer
{
    public class SpecialOfferView : BaseView
    {
        public Text HeaderLabel;
        public Text BannerOfferEndLabel;
        public Text BannerOfferEndTimeValue;
        public Text OfferDiscountLabel;
        public Text OfferDiscountValue;
        public Text DiscountPercentageValue;
        public Text DiscountPercentageLabel;
        public Text PriceValue;

        ICountdownCallback countdown;
        SpecialOfferWrapper specialOfferWrapper;

        public void Init(SpecialOfferWrapper specialOfferWrapper)
        {
            countdown = IoC.Get<ICountdownCallback>();
            this.specialOfferWrapper = specialOfferWrapper;
            
            SetRemainingTime();
            SetupLoca();
            SetupDiscountValues();
        }

        public void OnBuyClicked()
        {
            var payload = new SpecialOfferViewEventPayload(SpecialOfferEventType.OnBuyingOfferClicked);
            IoC.Get<IEventSystem>().Notify(payload);
        }

        public void OnTimerEnded()
        {
            var payload = new SpecialOfferViewEventPayload(SpecialOfferEventType.OnOfferExpired);
            IoC.Get<IEventSystem>().Notify(payload);
        }

        void SetupLoca()
        {
            HeaderLabel.text = IoC.Get<ILoca>().Get(specialOfferWrapper.Entity.Title);
            BannerOfferEndLabel.text = IoC.Get<ILoca>().Get("_INTERFACE_SPECIALOFFER_OFFER_ENDS_");
            OfferDiscountLabel.text = IoC.Get<ILoca>().Get("_INTERFACE_SPECIALOFFER_CONTAINED_VALUE_");
            DiscountPercentageLabel.text = IoC.Get<ILoca>().Get("_INTERFACE_SPECIALOFFER_DISCOUNT_");
        }

        void SetupDiscountValues()
        {
            OfferDiscountValue.text = specialOfferWrapper.GetFullPriceNoDiscountText();
            DiscountPercentageValue.text = specialOfferWrapper.GetDiscountValueAsText();
            PriceValue.text = specialOfferWrapper.GetPriceText();
        }

        void SetRemainingTime()
        {
            double timeRemainingInSeconds = specialOfferWrapper.TimeRemaining.TotalSeconds;
            // With no time left no countdown starts and no expiry event is raised here; the
            // end-time label keeps its previous text.
            if (timeRemainingInSeconds <= 0)
            {
                return;
            }
            // Shows the remaining time at once instead of waiting for the first tick.
            SetTime();

            countdown.StopRepeat();
            countdown.Cancel();
            // The callback ignores its timeSpan argument; SetTime reads TimeRemaining from the
            // wrapper each time.
            countdown.StartAndRepeat(1, timeSpan =>
            {
                SetTime();
            });
        }

        void SetTime()
        {
            // In Unity a destroyed label compares equal to null, so ticks after the view is
            // destroyed do nothing.
            if (BannerOfferEndTimeValue == null)
            {
                return;
            }

            double timeRemainingInSeconds = specialOfferWrapper.TimeRemaining.TotalSeconds;

            // Stops and cancels the countdown and raises expiry, then falls through so the label
            // below is set to empty.
            if (timeRemainingInSeconds <= 0)
            {
                countdown.StopRepeat();
                countdown.Cancel();
                OnTimerEnded();
            }

            // Any positive remainder, for example 90 seconds, is formatted as a double through
            // ToBigTimeLocaVar.
            BannerOfferEndTimeValue.text = timeRemainingInSeconds <= 0 ? string.Empty : timeRemainingInSeconds.ToBigTimeLocaVar().GetValue();
        }
    }
}
