/*
 * Shows a tutorial arrow on a training building slot only when a step targets this button type,
 * the slot shows its free state with no ready or running state, and the slot is the first child of
 * its parent.
 */
using System.Collections.Generic;
using UnityEngine;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude;
using Evmefen.Framework.Platform.EventSystem;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    public class TrainingItemSlotComponent : PfeilTutorialComponent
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

            // A slot is busy if either its ready object or its running object is active. It counts
            // as free only when its free object is active and it is not busy.
            var isRunningSlot = slotView.ReadyGameObject.activeSelf || slotView.RunningGameObject.activeSelf;
            var isFreeSlot = slotView.FreeGameObject.activeSelf && !isRunningSlot;
            // Sibling index 0 limits the arrow to the first slot in the list, so only that slot is
            // marked.
            var buttonIsFirstSlot = slotView.transform.GetSiblingIndex() == 0;
            if (isFreeSlot && buttonIsFirstSlot)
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
