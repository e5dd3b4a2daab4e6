/*
 * Builds and drives the buy tab: a header with the scout-return timer, a free-collection button
 * and an upgrade button, a grid of card slots, and one shared details panel. Init wires the
 * buttons, builds the header and slots, and creates the details panel. UpdateView and
 * OnAngeboteAbgelaufen rebuild from the data the controller assigned. Button clicks are sent out
 * as TransfermarktEventPayload through the event system, and highlight requests come back in
 * through HighlightCandidate. A repeating countdown keeps the timer text current until the scout
 * returns or the view exits.
 */
namespace Evmefen.Prilaza.Presentation.Features.Transfermarkt
{
    using System.Collections.Generic;
    using Domain.Entities;
    using Domain.Entities.Transfermarkt;
    using Framework.Platform;
    using Framework.Platform.Extensions;
    using Framework.Presentation.Tabs;
    using Generic;
    using Prilaza.Platform.Loca.Vars;
    using Presentation.Loca.Vars;
    using Shared.InversionOfControl;
    using UnityEngine;
    using UnityEngine.UI;

    public class TransfermarktKaufenView : TabItemView
    {
        public Transform CardParent;
        public Text ScoutBackText;
        public Text TimerText;
        public Button AbholenButton;
        public Image AbholenButtonImage;
        public Sprite AbholenButtonActiveSprite;
        public Sprite AbholenButtonInactiveSprite;
        public Text AbholenButtonDecriptionText;
        public Text AbholenButtonPriceText;
        public GameObject AbholenButtonPriceGameObject;
        public Image AbholenButtonCurrencyIcon;
        public Button AufwertenButton;
        public Text AufwertenButtonLabel;
        public Sprite CashSprite;
        public Sprite CoinsSprite;
        public Text KaderlimitText;
        public GameObject Overlay;
        public Button OverlayButton;
        public GameObject CardPrefab;
        public Transform RightDetailsParent;
        public Transform LeftDetailsParent;
        public GameObject BuyDetails;
        public FlyUpView AbholenFlyoutUpView;
        public Animator AufwertenShine;

        /// <summary>
        /// One entry per slot, in MaxSlots order, so index i here matches slot index i in
        /// GetSlotUnlockLevel.
        /// </summary>
        private List<TransfermarktKaufenFussballspielerView> angeboteViewList;
        private ICountdownCallback countdown;
        private TransfermarktKaufenDetailsView detailsView;
        /// <summary>
        /// The card currently shown with the details panel. It is null when nothing is highlighted,
        /// and HideDetails resets it.
        /// </summary>
        private TransfermarktKaufenFussballspielerView currentHighlightedView;
        /// <summary>
        /// Only filled slots are keys. SetupAngebote rebuilds it from scratch on each call.
        /// </summary>
        private Dictionary<FussballspielerCandidate, TransfermarktKaufenFussballspielerView> angeboteDict;

        public override string AssetBundleName => "assets";
        public override string ButtonPrefabName => "TabButton";
        public override string ButtonLocaKey => "_TRANSFERMARKET_SCOUTINGOFFICE_BUYTAB_";
        public TransfermarktAngeboteWrapper AngeboteWrapper { get; set; }
        public GebaeudeWrapper GebaeudeWrapper { get; set; }
        public int CurrentTeamSize { get; set; }
        public int UpperKaderLimit { get; set; }

        public override void Init()
        {
            base.Init();

            AbholenButton.onClick.AddListener(OnAbholenButtonClicked);
            AufwertenButton.onClick.AddListener(OnAufwertenButtonClicked);
            OverlayButton.onClick.AddListener(OverlayButtonPressed);

            countdown = IoC.Get<ICountdownCallback>();

            SetupScoutTab();

            // The list must exist before ClearAngebote iterates over it. On this first pass it is
            // empty, so nothing is destroyed.
            angeboteViewList = new List<TransfermarktKaufenFussballspielerView>(6);
            ClearAngebote();
            SetupAngebote();

            // The details panel is created only once, here. EndHighlight and therefore UpdateView
            // use it, so Init must run before either of them.
            var detailsViewGO = Instantiate(BuyDetails, RightDetailsParent);
            detailsView = detailsViewGO.GetComponent<TransfermarktKaufenDetailsView>();
            detailsView.Init();

            AufwertenShine.gameObject.SetActive(GebaeudeWrapper.CanAufwerten);
        }

        public override void UpdateView()
        {
            base.UpdateView();
            // Ending the highlight first drops the old card reference before ClearAngebote
            // destroys the cards.
            EndHighlight();
            SetupScoutTab();
            ClearAngebote();
            SetupAngebote();
            AufwertenShine.gameObject.SetActive(GebaeudeWrapper.CanAufwerten);
        }

        public override void Exit()
        {
            // Stops the repeating callback so SetTime no longer runs after the tab exits.
            countdown.StopRepeat();
            countdown.Cancel();

            base.Exit();
        }

        public void ShowAbholenFlyUp()
        {
            AbholenFlyoutUpView.SpawnFlyUpText();
        }

        public void HighlightCandidate(FussballspielerCandidate candidate)
        {
            // Requesting the already highlighted candidate again toggles the highlight off.
            if (currentHighlightedView != null && currentHighlightedView.Candidate.Equals(candidate))
            {
                EndHighlight();
                return;
            }

            // Candidates without a card in this tab are ignored.
            if (!angeboteDict.ContainsKey(candidate))
            {
                return;
            }

            currentHighlightedView = angeboteDict[candidate];
            currentHighlightedView.Highlight();
            Overlay.SetActive(true);

            // Details open on the opposite side: a card on the right (slot index 3 to 5 within
            // each group of six) gets the left parent.
            bool spawnRight = !currentHighlightedView.IsOnRightSide;
            ShowDetails(candidate, spawnRight);
        }

        public void EndHighlight()
        {
            if (currentHighlightedView != null)
            {
                currentHighlightedView.EndHighlight();
            }

            HideDetails();
            Overlay.SetActive(false);
        }

        public void OnAngeboteAbgelaufen()
        {
            EndHighlight();
            SetupScoutTab();

            // Only slots whose unlock level now exceeds the building level are relocked. All
            // others keep their status and re-render as expired.
            for (int i = 0; i < angeboteViewList.Count; i++)
            {
                var unlockLevel = AngeboteWrapper.GetSlotUnlockLevel(i);
                TransfermarktKaufenFussballspielerView fussballspielerView = angeboteViewList[i];
                if (GebaeudeWrapper.CurrentGebaeudeLevel < unlockLevel)
                    fussballspielerView.SlotStatus = TransfermarktKaufenSlotStatus.Locked;

                fussballspielerView.OnAngebotAbgelaufen();
            }
        }

        private void OnAufwertenButtonClicked()
        {
            EventSystem.Notify(new TransfermarktEventPayload(TransfermarktEvents.OpenAufwertenScreen));
        }

        private void OnAbholenButtonClicked()
        {
            EventSystem.Notify(new TransfermarktEventPayload(TransfermarktEvents.HoleAngeboteForFree));
        }

        private void SetupScoutTab()
        {
            AbholenButtonPriceGameObject.SetActive(false);
            // The upgrade button is hidden once the building is at max level.
            AufwertenButton.gameObject.SetActive(!GebaeudeWrapper.IsBuildingMaxLevel);
            AufwertenButtonLabel.text = Loca.Get("_INTERFACE_BUTTON_GEBAEUDE_AUFWERTUNG_AUFWERTEN_");
            AbholenFlyoutUpView.Init(Loca.Get("_INTERFACE_SCOUTINGOFFICE_BUTTON_FLYUP_"));
            AbholenButtonDecriptionText.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_BUTTONNOCURRENCY_");

            TimerText.gameObject.SetActive(AngeboteWrapper.IsValid);

            // There are three header cases. If free collection is available, the header shows
            // scout-back with the active sprite. If it is not free but the offers are invalid, the
            // header shows upgrade with the active sprite. Otherwise the header shows the popup
            // headline with the inactive sprite.
            if (AngeboteWrapper.CanGetAngeboteForFree || !AngeboteWrapper.IsValid)
            {
                AbholenButtonImage.sprite = AbholenButtonActiveSprite;
                ScoutBackText.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_HEADERUPGRADE_");

                if (AngeboteWrapper.CanGetAngeboteForFree)
                {
                    ScoutBackText.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_HEADERSCOUTBACK_");
                }
            }
            else
            {
                AbholenButtonImage.sprite = AbholenButtonInactiveSprite;
                ScoutBackText.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_POPUP_HEADLINE_");
            }

            SetRemainingTime();

            KaderlimitText.text = new KaderlimitLocaVar(CurrentTeamSize, UpperKaderLimit, false).GetValue();
        }

        private void SetupAngebote()
        {
            angeboteDict = new Dictionary<FussballspielerCandidate, TransfermarktKaufenFussballspielerView>();

            // Each slot up to MaxSlots gets a card. A slot is Locked when the building level is
            // below its unlock level, Full when an offer exists at that index, and otherwise
            // Unlocked. For example, building level 2 with unlock level 3 gives Locked.
            for (var i = 0; i < AngeboteWrapper.MaxSlots; i++)
            {
                var go = Instantiate(CardPrefab, CardParent);
                TransfermarktKaufenFussballspielerView fussballspielerView = go.GetComponent<TransfermarktKaufenFussballspielerView>();

                int unlockLevel = AngeboteWrapper.GetSlotUnlockLevel(i);
                fussballspielerView.UnlockLevel = unlockLevel;

                if (GebaeudeWrapper.CurrentGebaeudeLevel >= unlockLevel)
                {
                    fussballspielerView.SlotStatus = TransfermarktKaufenSlotStatus.Unlocked;

                    if (AngeboteWrapper.AngeboteCount > i)
                    {
                        FussballspielerCandidate fussballspieler = AngeboteWrapper.FussballspielerCandidates[i];
                        fussballspielerView.Angebot = AngeboteWrapper.Entity.Angebote[i];
                        fussballspielerView.Candidate = fussballspieler;
                        fussballspielerView.SlotStatus = TransfermarktKaufenSlotStatus.Full;
                        // Sets the column side within a row of six. For i = 4, 4 % 6 = 4 > 2, so
                        // the card is on the right. For i = 7, 7 % 6 = 1, so it is on the left.
                        fussballspielerView.IsOnRightSide = (i%6) > 2;

                        // Dictionary.Add throws on a duplicate key, so each candidate may appear
                        // only once among the offers.
                        angeboteDict.Add(fussballspieler, fussballspielerView);
                    }
                }
                else
                {
                    fussballspielerView.SlotStatus = TransfermarktKaufenSlotStatus.Locked;
                }

                // SlotStatus, UnlockLevel and any offer must be assigned before Init, which
                // renders from them.
                fussballspielerView.Init(AngeboteWrapper.IsAngeboteValid);
                angeboteViewList.Add(fussballspielerView);
            }
        }

        private void ClearAngebote()
        {
            foreach (TransfermarktKaufenFussballspielerView fussballspielerView in angeboteViewList)
            {
                // Destroys the card GameObjects. The old dictionary still refers to them until
                // SetupAngebote replaces it.
                Destroy(fussballspielerView.gameObject);
            }

            angeboteViewList.Clear();
        }

        private void SetRemainingTime()
        {
            // When the scout is already back, no countdown starts and the timer text is left as it
            // was.
            double remainingTime = AngeboteWrapper.TimeToScoutComeback.TotalSeconds;
            if (remainingTime <= 0)
            {
                return;
            }

            SetTime();

            // Any running repeat is stopped and cancelled before a new one-second repeat starts,
            // and each tick calls SetTime.
            countdown.StopRepeat();
            countdown.Cancel();
            countdown.StartAndRepeat(1, timeSpan => { SetTime(); });
        }

        private void SetTime()
        {
            // Unity's null check is also true for a destroyed object, so a tick arriving after the
            // text is gone does nothing.
            if (TimerText == null)
            {
                return;
            }

            double remainingTime = AngeboteWrapper.TimeToScoutComeback.TotalSeconds;

            // At zero the countdown stops itself and the text is cleared. For example, 0 seconds
            // left gives an empty string rather than a time.
            if (remainingTime <= 0)
            {
                countdown.StopRepeat();
                countdown.Cancel();
            }

            TimerText.text = (remainingTime > 0) ? remainingTime.ToBigTimeLocaVar().GetValue() : string.Empty;
        }

        private void ShowDetails(FussballspielerCandidate candidate, bool spawnRight)
        {
            // The single details panel is moved between the two parents and passed through
            // SetRectTransformToZero after each move.
            detailsView.transform.SetParent(!spawnRight ? LeftDetailsParent : RightDetailsParent);
            detailsView.transform.SetRectTransformToZero();

            // The price shown is looked up per candidate from the wrapper.
            detailsView.UpdateView(candidate, AngeboteWrapper.GetPriceForCandidate(candidate));

            // Only the parent on the chosen side is active.
            LeftDetailsParent.gameObject.SetActive(!spawnRight);
            RightDetailsParent.gameObject.SetActive(spawnRight);
        }

        private void HideDetails()
        {
            // Clears the details and the highlighted-card reference, then hides both parents.
            detailsView.ResetView();
            currentHighlightedView = null;
            LeftDetailsParent.gameObject.SetActive(false);
            RightDetailsParent.gameObject.SetActive(false);
        }

        private void OverlayButtonPressed()
        {
            // The overlay raises an EndHighlight event instead of calling EndHighlight directly.
            EventSystem.Notify(new TransfermarktEventPayload(TransfermarktEvents.EndHighlight));
        }
    }
}
