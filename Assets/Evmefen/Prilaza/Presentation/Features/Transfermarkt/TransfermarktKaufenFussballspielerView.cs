/*
 * Renders one card slot of the buy tab in one of three states: Locked, Unlocked (empty) or Full.
 * The owning view chooses the state by setting SlotStatus before calling Init. InitView hides
 * every panel and disables the button, then turns on only what the state needs, with signed and
 * expired offers adding their own overlays. Init and OnAngebotAbgelaufen both rebuild the panels
 * and then pass the offer data to every promotion-config component on the card. A cost-button
 * click either requests a highlight through the event system or shows the empty-slot fly-up.
 */
namespace Evmefen.Prilaza.Presentation.Features.Transfermarkt
{
    using Prilaza.Presentation.Generic.FussballspielerPromotionCard;
    using Prilaza.Presentation.Generic;
    using Framework.Platform.EventSystem;
    using Evmefen.Prilaza.Platform.Loca.Vars;
    using Shared.InversionOfControl;
    using UnityEngine;
    using UnityEngine.UI;

    public class TransfermarktKaufenFussballspielerView : TransfermarktFussballspielerView
    {
        public Text EmptySlotText;
        public Text EmptySlotLevelText;
        public Text EmptyPlayerText;
        public GameObject LockedPanel;
        public GameObject EmptyPanel;
        public GameObject FullPanel;
        public GameObject ExpiredOfferContainer;
        public Text ExpiredOfferLabel;
        public GameObject VerpflichtenContainer;
        public Text VerpflichtetLabel;
        public Image VerpflichtetBackground;
        public FlyUpView PlayerEmptyFlyUp;

        public TransfermarktKaufenSlotStatus SlotStatus { get; set; }
        public int UnlockLevel { get; set; }

        /// <summary>
        /// Offer validity as last passed to InitView. OnCostButtonKlick reads it to choose between
        /// highlighting and the fly-up.
        /// </summary>
        private bool isAngebotValid;


        public void Init(bool isAngebotValid)
        {
            base.Init();
            InitView(isAngebotValid);

            // Without an offer there is no price or signed flag to pass, so the promotion
            // components are skipped.
            if(Angebot == null)
                return;

            foreach (var component in GetComponents<IFussballspielerPromotionTransfermarktConfig>())
            {
                component.Init(Candidate, Angebot.Price,Angebot.Verpflichtet);
            }
        }

        public void OnAngebotAbgelaufen()
        {
            // Re-renders the slot as if the offer were no longer valid. An unsigned full slot then
            // shows the expired label, and a signed one gets its background.
            InitView(false);

            if(Angebot == null)
                return;

            foreach (var component in GetComponents<IFussballspielerPromotionTransfermarktConfig>())
            {
                component.Init(Candidate, Angebot.Price, Angebot.Verpflichtet);
            }
        }

        protected override void OnCostButtonKlick()
        {
            // Signed offers ignore clicks entirely.
            if(Angebot != null && Angebot.Verpflichtet)
                return;

            // A Full slot with a valid offer asks for a highlight. A Full slot with an expired
            // offer, or an Unlocked slot, shows the empty-slot fly-up. A Locked slot does nothing,
            // and its button stays non-interactable after InitView.
            switch (SlotStatus)
            {
                case TransfermarktKaufenSlotStatus.Full:
                    if (isAngebotValid)
                    {
                        IoC.Get<IEventSystem>().Notify(new TransfermarktEventPayload(TransfermarktEvents.HighlightSpieler, Candidate));
                    }
                    else
                    {
                        PlayerEmptyFlyUp.SpawnFlyUpText();
                    }
                    break;
                case TransfermarktKaufenSlotStatus.Unlocked:
                    PlayerEmptyFlyUp.SpawnFlyUpText();
                    break;
            }
        }

        private void InitView(bool isAngebotValid)
        {
            // Everything is reset first, so a re-init after a state change leaves no panel from
            // the previous state visible.
            LockedPanel.SetActive(false);
            EmptyPanel.SetActive(false);
            FullPanel.SetActive(false);
            ExpiredOfferContainer.SetActive(false);
            VerpflichtenContainer.SetActive(false);

            SellBuyButton.interactable = false;
            VerpflichtetBackground.enabled = false;
            
            PlayerEmptyFlyUp.Init(Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_SLOTEMPTY_FLYUP_"));

            this.isAngebotValid = isAngebotValid;

            switch (SlotStatus)
            {
                case TransfermarktKaufenSlotStatus.Locked:
                    LockedPanel.SetActive(true);
                    EmptySlotLevelText.text = new IntLocaVar(UnlockLevel).GetValue();
                    EmptySlotText.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_LOCKEDSLOT_");
                    break;
                case TransfermarktKaufenSlotStatus.Unlocked:
                    SellBuyButton.interactable = true;
                    EmptyPanel.SetActive(true);
                    EmptyPlayerText.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_SLOTNEWPLAYERSAVALABLE_");
                    break;
                case TransfermarktKaufenSlotStatus.Full:

                    // A Full slot without an offer stays with all panels hidden and the button
                    // disabled.
                    if(Angebot == null)
                        return;

                    SellBuyButton.interactable = true;

                    if (Angebot.Verpflichtet)
                    {
                        DisplayVerpflichtetFussballspieler();

                        // DisplayVerpflichtetFussballspieler disables the background, so it is
                        // switched back on here only for a signed offer that is no longer valid.
                        if (!isAngebotValid)
                        {
                            VerpflichtetBackground.enabled = true;
                        }
                    }
                    else
                    {
                        FullPanel.SetActive(true);
                    }

                    // The expired label appears only for unsigned offers, since signed ones
                    // already show the signed container.
                    if (!this.isAngebotValid && !Angebot.Verpflichtet)
                    {
                        ExpiredOfferLabel.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_OFFER_EXPIRED_");
                        ExpiredOfferContainer.SetActive(true);
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Shows the full panel together with the signed overlay and makes the button
        /// non-interactable.
        /// </summary>
        private void DisplayVerpflichtetFussballspieler()
        {
            VerpflichtetLabel.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_SIGNEDSLOT_");
            VerpflichtetBackground.enabled = false;
            SellBuyButton.interactable = false;
            FullPanel.SetActive(true);
            VerpflichtenContainer.SetActive(true);
        }
    }
}
