/*
 * Drives one slot on the training pitch, showing either an empty background with a type icon and
 * label or a footballer card, and reacting to clicks, drags and drops. Init wires the drag and
 * drop controllers to closures that preview a hovered candidate, check it against the slot's
 * SlotConfig, place it on drop, and empty the slot when its own card is dragged away. Placing or
 * removing a player invokes SetKickerCallback, which the pitch uses to move the highlight and
 * refresh. Clicks go through clickAction to open the player select. Awake has to run before Init,
 * because Init registers on the Button cached in Awake.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Extensions;
using Evmefen.Prilaza.Presentation.Generic.DragDrop;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.TrainingStarten
{
    public class TrainingStartenPlayerSlot : MonoBehaviour, IFussballspielerCardReceiver
    {
        /// <summary>
        /// A slot counts as filled while its card view is active in the hierarchy, which
        /// ToogleKickerCardViewVisibility controls through the card's parent. The check does not
        /// look at CurrentFussballspielerCandidate.
        /// </summary>
        public bool IsSelected
        {
            get { return FussballspielerCardView.gameObject.activeInHierarchy; }
        }

        public Image TypeIcon;
        public Text TypeLabel;
        public Color NormalColor;
        public Color HightlightedColor;
        public Color WrongColor;
        public Sprite TorSprite;
        public Sprite AbwehrSprite;
        public Sprite BeliebigSprite;
        public Sprite MittelfeldSprite;
        public Sprite SturmSprite;
        public Image BgImage;
        public DropController DropController;
        public DragController DragController;
        public SlotConfig SlotConfig;
        public Canvas AvatarCanvas;
        public DropHoverHandler DropHoverHandler;
        public GameObject BgGroup;
        public Generic.FussballspielerCard.FussballspielerCardView FussballspielerCardView { get; set; }
        /// <summary>
        /// The player actually placed in the slot, or null when the slot is empty. Hover previews
        /// never write it; they only update currentCandidate.
        /// </summary>
        public FussballspielerCandidate CurrentFussballspielerCandidate;
        public UnityEngine.Transform OwnTransform
        {
            get => transform;
        }
        public LayoutElement OwnLayoutElement => GetComponent<LayoutElement>();
        public Action<TrainingStartenPlayerSlot> SetKickerCallback;
        private Button button;
        /// <summary>
        /// Set when a card is dropped back onto the slot that already holds the same player.
        /// OnDropSuccessful then consumes and clears it, so that drag does not empty the slot.
        /// </summary>
        private bool wasSelfDrop;
        /// <summary>
        /// Last highlight state chosen by UpdateHighlight; ResetHighlight reapplies it after a
        /// temporary WrongColor tint.
        /// </summary>
        private bool isHighlighted = false;
        /// <summary>
        /// Candidate the card view was last initialised with, whether placed or only hovered.
        /// SetKickerVisible compares against it to skip re-initialising the card.
        /// </summary>
        private FussballspielerCandidate currentCandidate;
        private TrainingsitemWrapper currentSelectedTraining;
        private Action<TrainingStartenPlayerSlot> clickAction;

        public void Awake()
        {
            button = GetComponent<Button>();
            wasSelfDrop = false;
        }

        public void Init(
            SlotConfig slotConfig,
            TrainingStartenView view,
            TrainingsitemWrapper currentTrainingsItem,
            Action<TrainingStartenPlayerSlot> clickAction,
            Action<TrainingStartenPlayerSlot> setKickerCallback)
        {
            SetKickerCallback = setKickerCallback;
            currentSelectedTraining = currentTrainingsItem;

            this.clickAction = clickAction;
            // While dragging, the avatar canvas sorts above other UI and the slot background shows
            // under the lifted card.
            DragController.OnStartDrag = new UnityAction(() =>
            {
                AvatarCanvas.overrideSorting = true;

                BgGroup.SetActive(true);
            });
            // Dropping the card outside any valid target empties the slot, reports the change and
            // reopens the player select for this slot's config.
            DragController.OnDropFail = new UnityAction(() =>
            {
                AvatarCanvas.overrideSorting = false;
                ToogleKickerCardViewVisibility(false);
                CurrentFussballspielerCandidate = null;
                if (SetKickerCallback != null)
                    SetKickerCallback(this);
                view.ShowPlayerSelect(slotConfig, false);
            });

            // Dropped onto another slot: this slot gives up its player. The exception is a drop
            // back onto itself, which SetFussballspielerInSlot flagged through wasSelfDrop.
            DragController.OnDropSuccessful = new UnityAction<GameObject>((GameObject go) =>
            {
                AvatarCanvas.overrideSorting = false;
                if (wasSelfDrop)
                {
                    wasSelfDrop = false;
                    return;
                }

                ToogleKickerCardViewVisibility(false);
                CurrentFussballspielerCandidate = null;
                if (SetKickerCallback != null)
                    SetKickerCallback(this);
            });

            DropController.CheckValidDrop = ValidDrop;

            // An invalid hover tints the background WrongColor. Leaving it, or dropping invalidly,
            // restores the stored highlight through ResetHighlight.
            DropController.OnHoverInvalid = new UnityAction<GameObject>((GameObject otherSlot) =>
            {
                UpdateFailHighlight();
            });

            DropController.OnDropInvalid = new UnityAction<GameObject>((GameObject otherSlot) =>
            {
                ResetHighlight();
            });

            // Previews the dragged player on this slot. Nothing happens when the dragged object is
            // this slot's own card or carries no player, or when the card already shows the same
            // player (same Entity.Id).
            DropController.OnHover = new UnityAction<GameObject>((GameObject otherSlot) =>
            {
                var candidate = GetOtherCandidate(otherSlot);
                if (candidate == null)
                    return;

                if (FussballspielerCardView != null
                    && FussballspielerCardView.isActiveAndEnabled
                    && CurrentFussballspielerCandidate != null
                    && CurrentFussballspielerCandidate.Entity.Id == candidate.Entity.Id)
                    return;

                SetKickerVisible(candidate, true);
                currentCandidate = candidate;
            });
            // If the card is active, restores the placed player or hides the preview, then resets
            // the highlight.
            DropController.OnHoverLeave = new UnityAction<GameObject>((GameObject otherSlot) =>
            {
                var candidate = GetOtherCandidate(otherSlot);
                if (candidate == null)
                    return;

                if (FussballspielerCardView.isActiveAndEnabled)
                {
                    ResetKickerCandidate();
                }

                ResetHighlight();
            });
            // A drop places the player, or only re-shows it for a self-drop, and publishes a
            // SlotDragEvent payload with that player on the event system.
            DropController.OnDrop = new UnityAction<GameObject>((GameObject otherSlot) =>
            {
                ResetHighlight();
                var fussballspielerCandidateProviderConfig = otherSlot.GetComponentInChildren<FussballspielerCandidateProviderConfig>();
                if (fussballspielerCandidateProviderConfig.Fussballspieler == null)
                    return;

                SetFussballspielerInSlot(fussballspielerCandidateProviderConfig.Fussballspieler);
                IoC.Get<IEventSystem>().Notify(new TrainingStartenPayload(TrainingDragDropEvents.SlotDragEvent, fussballspielerCandidateProviderConfig.Fussballspieler));
            });

            this.SlotConfig = slotConfig;
            // Every slot starts unhighlighted; the pitch later highlights a single slot through
            // UpdateHighlight(true).
            UpdateHighlight(false);

            button.onClick.AddListener(OpenPlayerSelect);

            // A Mannschaftsteil slot shows that part's icon and name. A Position slot shows the
            // icon of the position's Mannschaftsteil together with the position name. Any other
            // type shows the Beliebig sprite and a localized label.
            switch (slotConfig.Type)
            {
                case SlotConfigType.Mannschaftsteil:
                    SetIcon(slotConfig.Mannschaftsteil);
                    TypeLabel.text = IoC.Get<IFussballspielerLocaProvider>().GetMannschaftsteil(slotConfig.Mannschaftsteil, false);
                    break;
                case SlotConfigType.Position:
                    SetIcon(slotConfig.Position.GetMannschaftsteil());
                    TypeLabel.text = IoC.Get<IFussballspielerLocaProvider>().GetFussballspielerPosition(slotConfig.Position);
                    break;
                default:
                    TypeIcon.sprite = BeliebigSprite;
                    TypeLabel.text = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_KATEGORIE_BELIEBIG_SHORT_");
                    break;
            }
        }

        /// <summary>
        /// Matches by Entity.Id. If the slot already holds this player, it only re-shows the card
        /// and sets wasSelfDrop; SetKicker and its callback are skipped.
        /// </summary>
        public void SetFussballspielerInSlot(FussballspielerCandidate fussballspieler)
        {
            if (CurrentFussballspielerCandidate != null
                && CurrentFussballspielerCandidate.Entity.Id == fussballspieler.Entity.Id)
            {
                wasSelfDrop = true;
                ToogleKickerCardViewVisibility(true);
                return;
            }
            SetKicker(fussballspieler);
        }

        /// <summary>
        /// Clears the player, then OpenPlayerSelect runs clickAction, which on the pitch highlights
        /// this slot and opens the select. ResetHighlight reapplies that stored highlight, and
        /// ResetKickerCandidate hides the card because the slot is now empty. SetKickerCallback is
        /// not invoked here; the pitch calls its own slotChangedCallback afterwards.
        /// </summary>
        public void DeleteFussballspielerInSlot(FussballspielerCandidate fussballspieler)
        {
            CurrentFussballspielerCandidate = null;
            OpenPlayerSelect();
            ResetHighlight();
            ResetKickerCandidate();
        }

        /// <summary>
        /// Posts a tutorial evaluation event before handing the slot to clickAction. Init must have
        /// run first, because clickAction is only assigned there.
        /// </summary>
        public void OpenPlayerSelect()
        {
            IoC.Get<IEventSystem>().Notify(new TutorialClientEventPlayload(TutorialEvents.EvaluateTutorial));
            clickAction(this);
        }

        public void ResetHighlight()
        {
            UpdateHighlight(isHighlighted);
        }

        public void UpdateHighlight(bool isHighlighted)
        {
            this.isHighlighted = isHighlighted;
            BgImage.color = isHighlighted ? HightlightedColor : NormalColor;
        }

        public void UpdateFailHighlight()
        {
            BgImage.color = WrongColor;
        }

        /// <summary>
        /// Undoes a hover preview: an empty slot hides the card, and a filled slot shows its placed
        /// player without hover styling.
        /// </summary>
        public void ResetKickerCandidate()
        {
            if (CurrentFussballspielerCandidate == null)
            {
                ToogleKickerCardViewVisibility(false);
            }
            else
            {
                SetKickerVisible(CurrentFussballspielerCandidate, false);
            }
        }

        /// <summary>
        /// Commits the player and shows it without hover styling, then notifies the callback so the
        /// pitch can move the selection to the next empty slot.
        /// </summary>
        public void SetKicker(FussballspielerCandidate candidate)
        {
            CurrentFussballspielerCandidate = candidate;
            SetKickerVisible(candidate, false);

            if (SetKickerCallback != null)
                SetKickerCallback(this);
        }

        /// <summary>
        /// Re-initialises the card only when the candidate reference differs from currentCandidate,
        /// passing a disabled-state rule built from the current training; otherwise it just shows
        /// the existing card. Example: hovering the same player twice initialises the card once.
        /// </summary>
        public void SetKickerVisible(FussballspielerCandidate candidate, bool isHover)
        {
            DropHoverHandler.UpdateView(isHover);

            if (currentCandidate != candidate)
            {
                FussballspielerCardView.Init(candidate, new Domain.Entities.FussballspielerDisabled.FussballspielerDisabledTrainingStarten(currentSelectedTraining));
                currentCandidate = candidate;
            }

            ToogleKickerCardViewVisibility(true);
        }

        /// <summary>
        /// Decides whether the dragged player may land here. A Mannschaftsteil slot needs the
        /// player's position to map to the same Mannschaftsteil, a Position slot needs the exact
        /// position, and any other type accepts every player. Example: a Tor slot rejects a player
        /// whose position maps to Sturm.
        /// </summary>
        private bool ValidDrop(GameObject go)
        {
            var slot = GetComponent<TrainingStartenPlayerSlot>();
            var config = go.GetComponentInChildren<FussballspielerCandidateProviderConfig>();
            var valid = true;

            switch (slot.SlotConfig.Type)
            {
                case SlotConfigType.Mannschaftsteil:
                    valid = slot.SlotConfig.Mannschaftsteil == config.Fussballspieler.Entity.Position.GetMannschaftsteil();
                    break;
                case SlotConfigType.Position:
                    valid = slot.SlotConfig.Position == config.Fussballspieler.Entity.Position;
                    break;
            }

            return valid;
        }

        /// <summary>
        /// Shows or hides the card by toggling its parent object, and always sets the background
        /// group to the opposite state.
        /// </summary>
        private void ToogleKickerCardViewVisibility(bool showKickerCardView)
        {
            FussballspielerCardView.gameObject.transform.parent.gameObject.SetActive(showKickerCardView);
            BgGroup.SetActive(!showKickerCardView);
        }

        /// <summary>
        /// Returns the player offered by the dragged object, or null in two cases: it offers no
        /// player, or it is this slot's own card view (compared by instance ID). This keeps a slot
        /// from previewing its own player onto itself.
        /// </summary>
        private FussballspielerCandidate GetOtherCandidate(UnityEngine.GameObject go)
        {
            var config = go.GetComponentInChildren<FussballspielerCandidateProviderConfig>();
            var slot = GetComponent<TrainingStartenPlayerSlot>();

            if (config.Fussballspieler == null)
                return null;

            if (slot != null && slot.FussballspielerCardView != null &&
                slot.FussballspielerCardView.gameObject.GetInstanceID() == config.gameObject.GetInstanceID())
                return null;

            return config.Fussballspieler;
        }

        /// <summary>
        /// Values other than the four listed leave the icon sprite unchanged.
        /// </summary>
        private void SetIcon(Mannschaftsteil mannschaftsteil)
        {
            switch (mannschaftsteil)
            {
                case Mannschaftsteil.Tor:
                    TypeIcon.sprite = TorSprite;
                    break;
                case Mannschaftsteil.Abwehr:
                    TypeIcon.sprite = AbwehrSprite;
                    break;
                case Mannschaftsteil.Mittelfeld:
                    TypeIcon.sprite = MittelfeldSprite;
                    break;
                case Mannschaftsteil.Sturm:
                    TypeIcon.sprite = SturmSprite;
                    break;
            }
        }
    }
}
