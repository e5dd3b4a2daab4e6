/*
 * Shows the club level, cash, coins and the badge counters of the main screen, and turns its
 * button clicks into events on the IoC-provided event system. Cash and coin changes are not
 * applied at once: each starts an iTween value tween over 2 seconds from the last shown value to
 * the new one, and iTween calls an update handler by name on every step. The handlers round the
 * tweened float, store it as the current value and write it formatted into the label, so a change
 * that arrives mid-tween starts from the number on screen.
 */
#region

using System.Collections;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Evmefen.Prilaza.Presentation.Features.Main.Ui
{
    public class UiMainView : MonoBehaviour
    {
        /// <summary>
        /// Resolved from the IoC container on every access rather than cached.
        /// </summary>
        public IEventSystem EventSystem => IoC.Get<IEventSystem>();

        public Text ClublevelText;

        public Text CashText;
        public Text CoinsText;

        public Text ShopBadgeValueLabel;
        public Text NewBuildingsBadgeValueLabel;
        public Text TeamUiBadgeValueLabel;
        public Button CoinButton;
        public Button CashButton;

        public MainUiClubTooltipView ClublevelTooltip;

        /// <summary>
        /// Tracks the number currently on screen, updated on each tween step, not the target
        /// amount.
        /// </summary>
        private int CurrentCash { get; set; }

        private int CurrentCoins { get; set; }

        public void Init(MainUiModel model)
        {
            CurrentCash = model.Cash;
            CurrentCoins = model.Coins;
            CashText.text = model.Cash.ToCashLocaVar().GetValue();
            CoinsText.text = model.Coins.ToCashLocaVar().GetValue();
        }

        public void CashChanged(int cash)
        {
            // Example: showing 1000 and receiving 1500 counts up to 1500 over 2 seconds; a
            // decrease counts down the same way.
            StartCoroutine(CountGewinnDown(CurrentCash, cash));
        }

        public void CoinsChanged(int coins)
        {
            StartCoroutine(CountCoinsGewinnDown(CurrentCoins, coins));
        }

        public void ShowShop()
        {
            EventSystem.Notify(MainEvents.ShopButtonInteracted);
        }

        public void ShowShopAtCoinCategory()
        {
            EventSystem.Notify(MainEvents.ShopAtCoinsButtonInteracted);
        }

        public void ShowShopAtCashCategory()
        {
            EventSystem.Notify(MainEvents.ShopAtCashButtonInteracted);
        }

        public void ShowMyTeamUi()
        {
            EventSystem.Notify(new VereinsgelaendeEventPayload(VereinsgelaendeEvents.MyTeamUiInteracted));
        }

        public void ShowSettings()
        {
            EventSystem.Notify(MainEvents.SettingsButtonInteracted);
        }

        public void ShowBuildMenue()
        {
            EventSystem.Notify(MainEvents.BuildButtonInteracted);
        }

        public void OnFeedbackButtonInteracted()
        {
            EventSystem.Notify(MainEvents.FeedbackButtonInteracted);
        }

        public void SetShopBadgeValue(int amountNewbadges)
        {
            var enable = amountNewbadges > 0;
            // The label's parent is the badge itself; a count of zero or below hides it and leaves
            // the old text in place, unseen.
            ShopBadgeValueLabel.transform.parent.gameObject.SetActive(enable);

            if (enable)
            {
                ShopBadgeValueLabel.text = amountNewbadges.ToString();
            }
        }

        public void SetBuildingsBadgeValue(int amountNewbadges)
        {
            var enable = amountNewbadges > 0;
            NewBuildingsBadgeValueLabel.transform.parent.gameObject.SetActive(enable);

            if (enable)
            {
                NewBuildingsBadgeValueLabel.text = amountNewbadges.ToString();
            }
        }

        public void SetTeamUiBadgeValue(int amountNewbadges)
        {
            var enable = amountNewbadges > 0;
            TeamUiBadgeValueLabel.transform.parent.gameObject.SetActive(enable);

            if (enable)
            {
                TeamUiBadgeValueLabel.text = amountNewbadges.ToString();
            }
        }

        public void ClublevelChanged(int clublevel, Evmefen.Prilaza.Domain.Entities.MainUiModel mainUiModel)
        {
            ClublevelText.text = clublevel.ToString();
            // A null model, as UiMainController.UpdateClublevel sends, skips the tooltip refresh.
            if (mainUiModel != null)
            {
                ClublevelTooltip.Init(clublevel, mainUiModel.NextLevelGebaeudeNewGebaeude);
            }
        }

        private IEnumerator CountGewinnDown(int oldCash, int newCash)
        {
            // The coroutine only starts the tween and ends after one frame; the tween itself keeps
            // running, driven by iTween.
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", oldCash,
                "to", newCash,
                "time", 2f,
                "onupdate", "OnCountDownValue"));
            yield return null;
        }

        /// <summary>
        /// Called by iTween through its onupdate name string, so renaming this method silently
        /// stops the label updates; a step value of 1499.6 rounds to 1500.
        /// </summary>
        private void OnCountDownValue(float value)
        {
            OnCountDown(Mathf.RoundToInt(value));
        }

        private void OnCountDown(int value)
        {
            CurrentCash = value;
            CashText.text = value.ToCashLocaVar().GetValue();
        }

        /// <summary>
        /// Same flow as CountGewinnDown but for coins; the coin label also uses the cash format.
        /// </summary>
        private IEnumerator CountCoinsGewinnDown(int oldCash, int newCash)
        {
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", oldCash,
                "to", newCash,
                "time", 2f,
                "onupdate", "OnCoinsCountDownValue"));
            yield return null;
        }

        private void OnCoinsCountDownValue(float value)
        {
            OnCoinsCountDown(Mathf.RoundToInt(value));
        }

        private void OnCoinsCountDown(int value)
        {
            CurrentCoins = value;
            CoinsText.text = value.ToCashLocaVar().GetValue();
        }
    }
}
