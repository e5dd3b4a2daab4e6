/*
 * Drives the Weltpokal button on the main screen from a WeltpokalUserWrapper: the current Stufe
 * label, a row of star images, and a badge with the count of rewards ready to collect. Init wires
 * the click, which raises WeltpokalButtonInteracted, then hands off to UpdateView, which callers
 * also use for later refreshes. The whole button is hidden while
 * StufeWrapper.IsFefaGebauedeRenoviert is false, though the stars and badge are still updated
 * behind it.
 */
#region

using Evmefen.Shared.InversionOfControl;
using System.Collections.Generic;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Prilaza.Domain.Entities.Weltpokal;
using Evmefen.Prilaza.Platform.Loca.Vars;
using UnityEngine;
using UnityEngine.UI;
using strings = Evmefen.Prilaza.Presentation.Loca;

#endregion

namespace Evmefen.Prilaza.Presentation.Features.Main.Ui
{
    public class WeltpokalButtonView : MonoBehaviour
    {
        public Text AktuelleStufeText;
        public GameObject BadgeElement;
        public List<Image> StarSprites;
        public Sprite StarsLockedSprite;
        public Sprite StarsUnLockedSprite;

        private Button button;
        private Text badgeText;

        public void Init(WeltpokalUserWrapper wrapper)
        {
            button = GetComponent<Button>();
            badgeText = BadgeElement.GetComponentInChildren<Text>();

            // Clearing listeners first keeps repeated Init calls from stacking duplicate click
            // handlers.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(ButtonPressed);

            DeaktiveAllStarSprites();

            UpdateView(wrapper);
        }

        public void UpdateView(WeltpokalUserWrapper wrapper)
        {
            AktuelleStufeText.text = new IntLocaVar(wrapper.GetCurrentStufeToDisplay()).GetValue();

            UpdateButton(wrapper);
            UpdateStars(wrapper);
            UpdateBelohnungenAvailableBadge(wrapper);
        }

        private void UpdateButton(WeltpokalUserWrapper wrapper)
        {
            // Hiding the GameObject ends this method early, but UpdateView still runs the star and
            // badge updates on the hidden object.
            gameObject.SetActive(wrapper.StufeWrapper.IsFefaGebauedeRenoviert);
            if (!wrapper.StufeWrapper.IsFefaGebauedeRenoviert)
            {
                return;
            }

            BadgeElement.SetActive(wrapper.BelohnungenAbholbereit() > 0);
            AktuelleStufeText.gameObject.SetActive(true);
            foreach (var starSprite in StarSprites)
            {
                starSprite.gameObject.SetActive(true);
            }
        }

        private void UpdateStars(WeltpokalUserWrapper wrapper)
        {
            var amount = wrapper.BelohnungenErreicht();

            ActivateStarSprites(amount);
        }

        private void UpdateBelohnungenAvailableBadge(WeltpokalUserWrapper wrapper)
        {
            var badgeAmount = wrapper.BelohnungenAbholbereit();

            if (badgeAmount > 0)
            {
                BadgeElement.SetActive(true);
                badgeText.text = badgeAmount.ToString();
            }
            else
            {
                BadgeElement.SetActive(false);
            }
        }

        private void DeaktiveAllStarSprites()
        {
            foreach (var image in StarSprites)
            {
                image.sprite = StarsLockedSprite;
            }
        }

        /// <summary>
        /// Resets every star to locked, then unlocks the first amount stars; with four stars and
        /// amount 2, stars 0 and 1 show unlocked. An amount above StarSprites.Count throws on the
        /// index.
        /// </summary>
        private void ActivateStarSprites(int amount)
        {
            foreach (var image in StarSprites)
            {
                image.sprite = StarsLockedSprite;
            }
            for (var i = 0; i < amount; i++)
            {
                StarSprites[i].sprite = StarsUnLockedSprite;
            }
        }

        private void ButtonPressed()
        {
            IoC.Get<IEventSystem>().Notify(MainEvents.WeltpokalButtonInteracted);
        }
    }
}
