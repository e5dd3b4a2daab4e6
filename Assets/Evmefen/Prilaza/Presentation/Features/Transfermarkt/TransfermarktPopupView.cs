/*
 * Builds one Transfermarkt popup from a single shared layout, switching parts on or off according
 * to Model.Type. Model must be set before Init is called. Init wires the button listeners and
 * localized labels, hides every optional element in CleanSetup, and then one type-specific method
 * turns back on the pieces that variant needs and fills in its title, texts, icon and price.
 * Button clicks do not act directly: each one publishes a TransfermarktEventPayload through the
 * IEventSystem resolved from IoC, carrying the candidate or resource type from Model where
 * relevant.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerPromotionCard;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Transfermarkt
{
    public class TransfermarktPopupView : BaseView
    {
        public Text Title;

        public Text KaderlimitText;
        public Text KaderlimitTextIcon;
        public Image IconImage;

        public Text VerpflichtetText;

        public Text SmallDialogText;

        public TransfermarktPopupFussballspielerView FussballspielerView;

        public GameObject VerpflichtetGameObject;
        public GameObject SmallDialogGameObject;
        public GameObject CloseButton;

        public Sprite KaderlimitReachedSprite;
        public Sprite ConfirmAngebotSofortHolenSprite;
        public Sprite NotEnoughResouceCashSprite;
        public Sprite NotEnoughResouceCoinsSprite;

        public Button OkButton;
        public Text OkButtonLabel;

        public Button BackButton;
        public Text BackButtonLabel;
        public Image BackButtonCheckmark;

        public Button MannschaftsquatierButton;
        public Text MannschaftsquatierButtonLabel;

        public Button AngeboteSofortHolenButton;
        public Text AngeboteHolenButtonLabel;

        public Text PriceText;

        public Button ToShopButton;
        public Text ToShopButtonLabel;

        /// <summary>
        /// Read by every variant for its type, team sizes, candidate, price or resource type, so it
        /// has to be assigned before Init.
        /// </summary>
        public TransfermarktPopupModel Model { get; set; }

        public void Init()
        {
            // Every button label is set here, whichever buttons the current type will actually
            // show.
            SetupButtons();

            // Everything optional is hidden first, so each case below only switches on what it
            // shows; a Type without a case leaves all of these hidden.
            CleanSetup();

            switch (Model.Type)
            {
                case TransfermarktPopupType.FussballspielerVerpflichtet:
                    FussballspielerVerpflichtet();
                    break;

                case TransfermarktPopupType.KaderlimitReached:
                    KaderlimitReached();
                    break;

                case TransfermarktPopupType.ConfirmSofortAbholen:
                    ConfirmSofortAbholen();
                    break;

                case TransfermarktPopupType.NotEnoughResource:
                    NotEnoughResources();
                    break;

                case TransfermarktPopupType.PositionLimitReached:
                    PositionsLimitReached();
                    break;
            }
        }

        private void SetupButtons()
        {
            OkButton.onClick.AddListener(OnOkButtonClicked);
            OkButtonLabel.text = Loca.Get("_INTERFACE_BUTTON_OK_");

            MannschaftsquatierButton.onClick.AddListener(OnMannschaftsgebauedeClicked);
            MannschaftsquatierButtonLabel.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_POPUP_MANNSCHAFTBUTTON_");

            AngeboteSofortHolenButton.onClick.AddListener(OnAngeboteHolenClicked);
            AngeboteHolenButtonLabel.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_BUTTON_");

            ToShopButton.onClick.AddListener(OnShopButtonClicked);
            ToShopButtonLabel.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_POPUP_SHOPBUTTON_");

            // Back and OK share one handler, so both publish OkPopUpClicked with the candidate.
            BackButton.onClick.AddListener(OnOkButtonClicked);
            BackButtonLabel.text = Loca.Get("_INTERFACE_CONTENT_SPIELERDETAILS_BUTTON_BACK_");
        }

        private void CleanSetup()
        {
            VerpflichtetGameObject.SetActive(false);
            SmallDialogGameObject.SetActive(false);

            KaderlimitTextIcon.gameObject.SetActive(false);

            ToShopButton.gameObject.SetActive(false);
            MannschaftsquatierButton.gameObject.SetActive(false);
            AngeboteSofortHolenButton.gameObject.SetActive(false);
            BackButton.gameObject.SetActive(false);

            OkButton.gameObject.SetActive(false);

            CloseButton.SetActive(false);

            BackButtonCheckmark.gameObject.SetActive(false);
        }

        private void FussballspielerVerpflichtet()
        {
            VerpflichtetGameObject.SetActive(true);

            OkButton.gameObject.SetActive(true);

            // The current team size is shown against the limit through KaderlimitLocaVar, with the
            // same arguments KaderlimitReached uses for its icon text.
            KaderlimitText.text = new KaderlimitLocaVar(Model.CurrentTeamSize, Model.LimitTeamSize, false).GetValue();
            FussballspielerView.Init(Model.Candidate);

            Title.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_POPUP_SIGNPLAYERFEEDBACK_TITLE_");
            VerpflichtetText.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_POPUP_SIGNPLAYERFEEDBACK_");
        }

        private void KaderlimitReached()
        {
            // This variant shows Back with its checkmark alongside OK and the close button.
            BackButton.gameObject.SetActive(true);
            BackButtonCheckmark.gameObject.SetActive(true);

            OkButton.gameObject.SetActive(true);

            SmallDialogGameObject.SetActive(true);
            CloseButton.SetActive(true);

            KaderlimitTextIcon.gameObject.SetActive(true);
            KaderlimitTextIcon.text = new KaderlimitLocaVar(Model.CurrentTeamSize, Model.LimitTeamSize, false).GetValue();

            IconImage.sprite = KaderlimitReachedSprite;

            Title.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_POPUP_MAXSQUAD_TITLE_");
            SmallDialogText.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_POPUP_MAXSQUAD_");
        }

        /// <summary>
        /// Shows Back and the sofort-holen button, whose click publishes ConfirmHoleAngebote; the
        /// price is Model.Price formatted through IntLocaVar.
        /// </summary>
        private void ConfirmSofortAbholen()
        {
            BackButton.gameObject.SetActive(true);
            BackButtonCheckmark.gameObject.SetActive(true);
            AngeboteSofortHolenButton.gameObject.SetActive(true);

            IconImage.sprite = ConfirmAngebotSofortHolenSprite;

            Title.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_POPUP_CONFIRMSCOUT_TITLE_");
            SmallDialogText.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_POPUP_CONFIRMSCOUT_");

            PriceText.text = new IntLocaVar(Model.Price).GetValue();
        }

        private void NotEnoughResources()
        {
            SmallDialogGameObject.SetActive(true);
            BackButton.gameObject.SetActive(true);
            ToShopButton.gameObject.SetActive(true);

            // ResourceType.Euro selects the cash sprite; every other resource type falls back to
            // the coins sprite.
            IconImage.sprite = Model.ResourceType == ResourceType.Euro ? NotEnoughResouceCashSprite : NotEnoughResouceCoinsSprite;

            Title.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_POPUP_RESOURCES_TITLE_");
            // The localized resource name is passed as a format argument, so one text key covers
            // every resource type.
            SmallDialogText.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_POPUP_NOCOINS_",
                new ResourceTypeLocaVar(Model.ResourceType).GetValue());
        }

        private void PositionsLimitReached()
        {
            SmallDialogGameObject.SetActive(true);

            BackButton.gameObject.SetActive(true);
            // Reuses the squad-limit title, while the body text below names the position.
            Title.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_POPUP_MAXSQUAD_TITLE_");

            var currentMaxSize = new IntLocaVar(Model.LimitTeamSize).GetValue();
            // Model.Candidate must be set for this variant, because its normalized position is
            // looked up to get the long position name.
            var postion =
                IoC.Get<IFussballspielerLocaProvider>()
                    .GetFussballspielerPositionLongName(Model.Candidate.NormalizedPosition);

            // A limit of 1 or less uses the key that takes only the position. Otherwise the count
            // is passed too: LimitTeamSize 3 selects the POSITION_ key with the formatted 3 and
            // the position name.
            SmallDialogText.text = Model.LimitTeamSize <= 1 ? Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_POPUP_MINSQUAD_POSITION1_", postion) : Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_POPUP_MINSQUAD_POSITION_", currentMaxSize, postion);
        }

        private void OnAngeboteHolenClicked()
        {
            IoC.Get<IEventSystem>().Notify(new TransfermarktEventPayload(TransfermarktEvents.ConfirmHoleAngebote));
        }

        private void OnMannschaftsgebauedeClicked()
        {
            IoC.Get<IEventSystem>().Notify(new TransfermarktEventPayload(TransfermarktEvents.ToMannschaftsquatier));
        }

        private void OnOkButtonClicked()
        {
            // Carries Model.Candidate, so the event names the player this popup refers to.
            IoC.Get<IEventSystem>().Notify(new TransfermarktEventPayload(TransfermarktEvents.OkPopUpClicked, Model.Candidate));
        }

        private void OnShopButtonClicked()
        {
            // Includes Model.ResourceType, the same value that picked the icon in
            // NotEnoughResources.
            IoC.Get<IEventSystem>().Notify(new TransfermarktEventPayload(TransfermarktEvents.ToShop, Model.ResourceType));
        }
    }
}
