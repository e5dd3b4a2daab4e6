/*
 * Shows a special-offer button with a countdown: it is visible only while the offer has time left,
 * refreshes the remaining time every frame, hides itself when the time runs out, and sends
 * MainEvents.SpecialOfferButtonInteracted when clicked.
 */
#region

using Evmefen.Shared.InversionOfControl;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Evmefen.Prilaza.Presentation.Features.Main.Ui
{
    public class SpecialOfferButtonView : MonoBehaviour
    {
        public Text RemainingTimeText;

        private Button button;
        private SpecialOfferWrapper specialOfferWrapper;

        public void Init(SpecialOfferWrapper wrapper)
        {
            // The Button comes from this same object.
            button = GetComponent<Button>();

            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(ButtonPressed);

            UpdateView(wrapper);
        }

        public void UpdateView(SpecialOfferWrapper wrapper)
        {
            specialOfferWrapper = wrapper;

            // A deactivated object gets no Update calls, so once hidden only a new UpdateView with
            // time left shows it again.
            gameObject.SetActive(HasTimeRemaining());
            SetRemainingTime();
        }

        private void Update()
        {
            if (!HasTimeRemaining())
            {
                gameObject.SetActive(false);
                return;
            }

            SetRemainingTime();
        }

        private bool HasTimeRemaining()
        {
            // A null wrapper counts as no time left.
            return specialOfferWrapper != null && specialOfferWrapper.TimeRemaining.TotalSeconds > 0;
        }

        private void SetRemainingTime()
        {
            // The text is emptied when no time is left.
            RemainingTimeText.text = HasTimeRemaining() ? specialOfferWrapper.TimeRemaining.TotalSeconds.ToBigTimeLocaVar().GetValue() : string.Empty;
        }

        private void ButtonPressed()
        {
            IoC.Get<IEventSystem>().Notify(MainEvents.SpecialOfferButtonInteracted);
        }
    }
}
