/*
 * Places one lineup position's view under its pitch anchor and wires its drag and drop. While its
 * own card is dragged it sits under a drag parent, and it returns to the anchor after the drop
 * whatever the outcome. When another object carrying a player card is dropped on it, a
 * SpielerWechseln event is raised for this position. UpdateFussballspieler stores the candidate
 * and fills both cards, while ShowMinimal and ShowFull pick the visible card, so ShowFull depends
 * on CurrentCandidate being updated first. DisableDragController sets a flag that only the next
 * ShowFull honours.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.FussballspielerDisabled;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    /// <summary>
    /// A position on the pitch of the lineup: shows its player as a small or a full card; a player card dropped on it takes the position.
    /// </summary>
    public class MyTeamUiSpielfeldFussballspieler : MonoBehaviour
    {
        public MinimalFussballspielerCardView MinimalCard;
        public FussballspielerCardView FussballspielerCardView;
        public PressAndHoldDragController DragController;
        public DropController DropController;
        public GameObject ImportantPositionMarker;

        private GameObject target;
        private Transform draggedParent;
        private bool isDragDisabled;

        public FussballspielerCandidate CurrentCandidate { get; private set; }

        public Fussballspielerposition CurrentPosition { get; private set; }

        public void Init(MyTeamUiSpielerstaerkeData data, Fussballspielerposition position, GameObject target, bool isImportant, Transform draggedParent)
        {
            CurrentPosition = position;
            this.target = target;
            this.draggedParent = draggedParent;
            transform.SetParent(target.transform, false);
            transform.localPosition = Vector3.zero;
            ImportantPositionMarker.SetActive(isImportant);

            // The card sits under draggedParent only while it is dragged. After a failed or a
            // successful drop it goes back to its anchor, so any new player here comes from a
            // later UpdateFussballspieler, not from the drag itself.
            DragController.OnStartDrag = () => transform.SetParent(this.draggedParent);
            DragController.OnDropFail = () => transform.SetParent(this.target.transform);
            DragController.OnDropSuccessful = go => transform.SetParent(this.target.transform);
            // A drop is accepted only when the dragged object has a player card in its children,
            // even an inactive one, whose candidate is not null.
            DropController.CheckValidDrop = go => GetCandidate(go) != null;
            DropController.OnDrop = go => IoC.Get<IEventSystem>().Notify(
                new MyTeamUiAufstellungEventPayload(MyTeamUiAufstellungEvents.SpielerWechseln, GetCandidate(go), CurrentPosition));

            UpdateFussballspieler(data);
        }

        public void UpdateFussballspieler(MyTeamUiSpielerstaerkeData data)
        {
            UpdateModel(data);
            MinimalCard.Init(data, CurrentPosition);
            // An empty position cannot be dragged.
            DragController.enabled = data != null;
            if (data != null)
            {
                // With a player only the full card's data is set. Which card is visible is left to
                // ShowMinimal or ShowFull.
                FussballspielerCardView.Init(data);
            }
            else
            {
                ShowMinimal();
            }
        }

        public void UpdateModel(MyTeamUiSpielerstaerkeData data)
        {
            // Updates only the candidate and leaves both card views as they are.
            CurrentCandidate = data == null ? null : data.CurrentCandidate;
        }

        public void ResetFussballspieler()
        {
            UpdateFussballspieler(null);
        }

        public void ShowMinimal()
        {
            MinimalCard.gameObject.SetActive(true);
            FussballspielerCardView.gameObject.SetActive(false);
        }

        public void ShowFull()
        {
            MinimalCard.gameObject.SetActive(CurrentCandidate == null);
            FussballspielerCardView.gameObject.SetActive(CurrentCandidate != null);
            DragController.enabled = CurrentCandidate != null && !isDragDisabled;
            // The flag is used up here. One DisableDragController call blocks dragging for this
            // ShowFull only, and the next ShowFull allows dragging again whenever a candidate is
            // present.
            isDragDisabled = false;
        }

        /// <summary>
        /// Keeps the player from being dragged when the pitch next shows the full cards (a player outside the part of the team in view).
        /// </summary>
        public void DisableDragController()
        {
            DragController.enabled = false;
            isDragDisabled = true;
        }

        public void HandleDisabledState(IFussballspielerDisabled disabledEntity)
        {
            // An empty position always gets the enabled colour, whatever disabledEntity would say.
            if (CurrentCandidate != null && disabledEntity.IsDisabled(CurrentCandidate))
            {
                MinimalCard.SetDisabledColor();
            }
            else
            {
                MinimalCard.SetEnabledColor();
            }
        }

        private static FussballspielerCandidate GetCandidate(GameObject dragged)
        {
            // Searches the dragged object's children, inactive ones included. It yields null when
            // there is no card view or its candidate is null.
            var cardView = dragged.GetComponentInChildren<FussballspielerCardView>(true);
            return cardView == null ? null : cardView.FussballspielerCandidate;
        }
    }
}
