/*
 * A detail panel for selling a player, built on the shared Transfermarkt details view. Init runs
 * the base setup first, then hooks up the birthday tooltip buttons and relabels the inherited
 * purchase button and confirmation text for selling. UpdateView fills the base fields, the
 * birthday panel and the squad count. Pressing the purchase button publishes TryVerkaufeSpieler
 * with the current candidate instead of buying.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Transfermarkt
{
    public class TransfermarktVerkaufenDetailsView : TransfermarktDetailsView
    {
        public Button GeburtstagsTooltipButton;
        public Button TooltipCloseButton;
        public FussballspielerGeburtstagDataView GeburtstagDataView;
        public Text KaderlimitText;

        public override void Init()
        {
            base.Init();
            GeburtstagsTooltipButton.onClick.AddListener(OnTooltipButtonClick);
            TooltipCloseButton.onClick.AddListener(OnTooltipCloseButtonClick);

            PurchaseButtonText.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_SELLBUTTON_");
            ConfirmDescriptionText.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_CONFIRMSELLPLAYER_");
        }

        public void UpdateView(FussballspielerCandidate candidate, Resource resource, int currentKaderCount, int kaderLimit)
        {
            base.UpdateView(candidate, resource);
            GeburtstagDataView.UpdateView(candidate);
            // Formatted the same way as the popup's squad-limit text: the current count against
            // the limit.
            KaderlimitText.text = new KaderlimitLocaVar(currentKaderCount, kaderLimit, false).GetValue();
        }

        public override void ResetView()
        {
            base.ResetView();
            // Closes the birthday panel on reset, so an open tooltip does not carry over into the
            // next view state.
            GeburtstagDataView.CloseView();
        }

        protected override void OnPurchaseButtonClick()
        {
            EventSystem.Notify(new TransfermarktEventPayload(TransfermarktEvents.TryVerkaufeSpieler, candidate));
        }

        private void OnTooltipButtonClick()
        {
            GeburtstagDataView.OpenView();
            // The close button is shown only while the tooltip is open; OnTooltipCloseButtonClick
            // hides it again.
            TooltipCloseButton.gameObject.SetActive(true);
            // Also announces the tooltip through FussballspielerDetailsEvent so other listeners
            // can react.
            IoC.Get<IEventSystem>().Notify(FussballspielerDetailsEvent.ShowGeburtstagToolTip);
        }

        private void OnTooltipCloseButtonClick()
        {
            TooltipCloseButton.gameObject.SetActive(false);
            GeburtstagDataView.CloseView();
        }
    }
}
