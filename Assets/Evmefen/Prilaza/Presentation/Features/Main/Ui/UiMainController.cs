/*
 * Fronts the main screen UI: callers pass model data and change notifications here, and it
 * forwards each to UiMainView, the fame bar view or one of the three feature buttons. Init must
 * run first, because it fetches the UiMainView from the same GameObject and hands each child view
 * its part of MainUiModel. Visibility has two switches: AllMainUiButtons for the whole button set
 * and MainUiBottomButtons for the bottom row alone. Clubname changes and Exit are accepted but do
 * nothing.
 */
#region

using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities;
using Evmefen.Prilaza.Domain.Entities.Weltpokal;
using Evmefen.Prilaza.Presentation.Features.Main.Ui;
using Evmefen.Shared.Enums;
using UnityEngine;

#endregion

namespace Evmefen.Prilaza.Presentation.Features.Main.Ui
{
    public class UiMainController : MonoBehaviour
    {
        public FameBalkenLevelView FameBalkenLevelView;
        public GameObject AllMainUiButtons;
        public GameObject MainUiBottomButtons;
        public LigaButtonView LigaButton;
        public WeltpokalButtonView WeltpokalButton;
        public SpecialOfferButtonView SpecialOfferButton;

        /// <summary>
        /// Set only in Init, so every method that goes through it throws a null reference if called
        /// earlier.
        /// </summary>
        private UiMainView view;

        public void Init(Evmefen.Prilaza.Domain.Entities.MainUiModel mainUiModel)
        {
            view = GetComponent<UiMainView>();
            view.Init(mainUiModel);
            // The Liga button also receives the flag for a pending Liga reward alongside its
            // wrapper.
            LigaButton.Init(mainUiModel.LigaWrapper, mainUiModel.HasLigaBelohnung);
            WeltpokalButton.Init(mainUiModel.WeltpokalWrapper);
            SpecialOfferButton.Init(mainUiModel.SpecialOfferWrapper);
        }

        public void Exit()
        {
        }


        /// <summary>
        /// Passing the model lets the view rebuild the club level tooltip as well as the number.
        /// </summary>
        public void ClublevelChanged(int clublevel, Evmefen.Prilaza.Domain.Entities.MainUiModel mainUiModel)
        {
            view.ClublevelChanged(clublevel, mainUiModel);
        }

        public void ClubnameChanged(string clubname)
        {
        }

        public void SetFame(int currentFame, int nextClublevelFame)
        {
            FameBalkenLevelView.SetFame(currentFame, nextClublevelFame);
        }

        public void UpdateFame(int currentFame)
        {
            FameBalkenLevelView.UpdateFame(currentFame);
        }

        /// <summary>
        /// Passes null as the model, so only the level number is updated and the tooltip keeps its
        /// previous content.
        /// </summary>
        public void UpdateClublevel(int clublevel)
        {
            view.ClublevelChanged(clublevel, null);
        }

        public void CashChanged(int cash)
        {
            view.CashChanged(cash);
        }

        public void CoinsChanged(int cash)
        {
            view.CoinsChanged(cash);
        }

        public void UpdateWeltpokalButton(WeltpokalUserWrapper wrapper)
        {
            WeltpokalButton.UpdateView(wrapper);
        }

        public void UpdateSpecialOfferButton(SpecialOfferWrapper wrapper)
        {
            SpecialOfferButton.UpdateView(wrapper);
        }

        public void FadeOutFameInFameBalken()
        {
            FameBalkenLevelView.FadeOutFame();
        }

        public void FillUpFameComplete()
        {
            FameBalkenLevelView.FillUpFameComplete();
        }

        public void FadeInFameBalken()
        {
            FameBalkenLevelView.FadeInFame();
        }

        /// <summary>
        /// The coroutine runs on this component, so it stops if this GameObject is deactivated or
        /// destroyed mid-animation.
        /// </summary>
        public void ScaleAndGlowClublevel()
        {
            StartCoroutine(FameBalkenLevelView.ScaleAndGlowClublevel());
        }

        public void SetShopBadgeValue(int amountNewBadges)
        {
            view.SetShopBadgeValue(amountNewBadges);
        }

        public void SetBuildingsBadgeValue(int amountNewBadges)
        {
            view.SetBuildingsBadgeValue(amountNewBadges);
        }

        public void SetTeamUiBadgeValue(int amountNewBadges)
        {
            view.SetTeamUiBadgeValue(amountNewBadges);
        }

        /// <summary>
        /// Toggles the whole button container, which also hides the bottom row whatever that row's
        /// own active flag says.
        /// </summary>
        public void Show()
        {
            AllMainUiButtons.SetActive(true);
        }

        public void Hide()
        {
            AllMainUiButtons.SetActive(false);
        }

        public void HideBottomButtons()
        {
            MainUiBottomButtons.SetActive(false);
        }

        public void ShowBottomButtons()
        {
            MainUiBottomButtons.SetActive(true);
        }
    }
}
