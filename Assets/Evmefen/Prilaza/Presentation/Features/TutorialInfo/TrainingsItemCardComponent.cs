/*
 * Shows a swipe-gesture hint over training item cards when a step targets this button type and
 * some active card lies below this object. The step's precondition item id must either be the
 * literal any or, converted with ItemHelper.GetId, equal the ID of one of those cards.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Evmefen.Shared;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    public class TrainingsItemCardComponent : SwipeGestureTutorialComponent
    {
        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            var schritt = schritte.Find(m => m.FocusOnUiElement == this.ButtonType);
            var playerCards = OwnTransform.GetComponentsInChildren<TrainingsCardView>();
            // With no active cards below this object the hint resets, even for a step that accepts
            // any card.
            if (schritt == null || playerCards.Length == 0)
            {
                this.ResetComponent();
                return;
            }

            var acceptsAnyCard = false;
            // acceptsAnyCard ends up true when a card with the required id exists or when the step
            // accepts any card.
            if (schritt.Vorbedingung.TrainingItemUniqueId != "any")
            {
                // The step's item id is converted with ItemHelper.GetId before it is compared with
                // each card's ID.
                var requiredCardId = ItemHelper.GetId(schritt.Vorbedingung.TrainingItemUniqueId);
                acceptsAnyCard = playerCards.Any(m => m.ID == requiredCardId);
            }
            else
            {
                acceptsAnyCard = true;
            }

            if (acceptsAnyCard)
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
