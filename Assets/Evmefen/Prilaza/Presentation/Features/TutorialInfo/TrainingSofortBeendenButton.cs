/*
 * Shows a tutorial arrow on a training slot's finish-now button while the slot's current item is
 * the one named in the step's precondition, and that item is running but not ready. A missing
 * step, slot view or current item resets the arrow.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/TrainingSofortBeendenButton")]
    public class TrainingSofortBeendenButton : PfeilTutorialComponent
    {
        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            var schritt = schritte.Find(m => m.FocusOnUiElement == this.ButtonType);
            var slotView = OwnTransform.GetComponentInParent<TrainingsgebaeudeSlotView>();
            if (schritt == null || slotView == null)
            {
                this.ResetComponent();
                return;
            }
            // No current training item means there is nothing to finish, so the arrow is hidden.
            var trainingsitem = slotView.GetCurrentTrainingsItem;
            if (trainingsitem == null)
            {
                this.ResetComponent();
                return;
            }
            // Both flags come from which state objects are active: the running object must be
            // visible and the ready object hidden.
            var itemNotReady = !slotView.ReadyGameObject.activeSelf;
            var itemRunning = slotView.RunningGameObject.activeSelf;
            // Compares the step's required item id with the unique id of the item in this slot.
            var itemMatches = (schritt.Vorbedingung.TrainingItemUniqueId == trainingsitem.Entity.UniqueId);
            if (itemMatches && itemNotReady && itemRunning)
            {
                this.BuildComponent(schritt);
            }
            else
            {
                this.ResetComponent();
            }
        }
    }
}
