/*
 * Shows a swipe-gesture hint in the training-start player menu when a step targets this button
 * type and every active player card under the view holds a midfielder. PositionOverFirstPlayer is
 * called from Evaluate when the tutorial object already exists after BuildComponent. It is also
 * called from the build callback, which covers the case where the object is delivered later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Prilaza.Presentation.Features.TrainingStarten;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/TrainingStartenMenuPlayerCard")]
    public class TrainingStartenMenuPlayerCard : SwipeGestureTutorialComponent
    {
        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            var schritt = schritte.Find(m => m.FocusOnUiElement == this.ButtonType);
            var view = OwnTransform.GetComponentInParent<TrainingStartenView>();
            if (schritt == null || view == null)
            {
                this.ResetComponent();
                return;
            }

            // The default GetComponentsInChildren skips inactive objects, so only active cards
            // anywhere under the view are checked.
            var cards = view.GetComponentsInChildren<FussballspielerCardView>();
            var result = this.HasOnlyCardsOfType(cards, Fussballspielerposition.MittelFeldSpieler);
            if (result)
            {
                this.BuildComponent(schritt);
                // BuildComponent may not have produced the object yet; in that case positioning
                // happens in the build callback instead.
                if (this.TutorialGameObject != null)
                {
                    this.PositionOverFirstPlayer();
                }
            }
            else
            {
                this.ResetComponent();
            }
        }

        /// <summary>
        /// Positions after handing the object on, so the caller's callback sees it first.
        /// </summary>
        protected override void BuildComponentInternal(Action<GameObject> callback)
        {
            base.BuildComponentInternal(go =>
            {
                callback(go);
                this.PositionOverFirstPlayer();
            });
        }

        /// <summary>
        /// Returns false at the first card with no player, or with a player in another position. An
        /// empty array returns true, so a view with no active cards still shows the hint. Example:
        /// cards holding a midfielder, a midfielder and no player give false at the third card.
        /// </summary>
        private bool HasOnlyCardsOfType(FussballspielerCardView[] cards, Fussballspielerposition position)
        {
            for (var i = 0; i < cards.Length; i++)
            {
                var card = cards[i];
                if (card.Fussballspieler == null)
                {
                    return false;
                }
                if (card.Fussballspieler.Position != position)
                {
                    return false;
                }
            }
            return true;
        }

        private void PositionOverFirstPlayer()
        {
            var view = OwnTransform.GetComponentInParent<TrainingStartenView>();
            if (view == null)
            {
                return;
            }

            var firstFussballspielerCard = OwnTransform.parent.GetComponentsInChildren<FussballspielerCardView>();
            if (firstFussballspielerCard.Length == 0)
            {
                return;
            }
        }
    }
}
