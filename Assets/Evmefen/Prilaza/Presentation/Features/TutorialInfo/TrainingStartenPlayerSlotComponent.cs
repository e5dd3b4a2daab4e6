/*
 * Shows a tutorial arrow on an empty player slot of the training-start view. The slot's configured
 * team part and position must match SpielerPos and Mannschaftsteil, and this component must be the
 * first among its siblings. A static flag shared by all instances lets only one instance build its
 * arrow until SetupComponent clears the flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.TrainingStarten;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    public class TrainingStartenPlayerSlotComponent : PfeilTutorialComponent
    {
        /// <summary>
        /// Together with Mannschaftsteil, the slot configuration this instance targets; both are
        /// compared with the parent slot's SlotConfig.
        /// </summary>
        public Fussballspielerposition SpielerPos;
        public Mannschaftsteil Mannschaftsteil;
        /// <summary>
        /// Shared by every instance and set to true once any instance builds its arrow.
        /// </summary>
        public static bool IsInstanceVisible { get; set; }

        /// <summary>
        /// Clears the shared flag so the next Evaluate can show an arrow again.
        /// </summary>
        public override void SetupComponent()
        {
            IsInstanceVisible = false;
        }

        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            var schritt = schritte.Find(m => m.FocusOnUiElement == this.ButtonType);
            var playerSlotView = OwnTransform.GetComponentInParent<TrainingStartenPlayerSlot>();
            if (schritt == null || playerSlotView == null)
            {
                this.ResetComponent();
                return;
            }

            var firstInMenu = OwnTransform.GetSiblingIndex() == 0;
            // Passing false ignores inactive card views, so a slot counts as occupied only when an
            // active card is in it.
            var isOccupied = playerSlotView.GetComponentInChildren<FussballspielerCardView>(false) != null;
            // posMatches needs first sibling, equal team part and equal position; the &= keeps a
            // false from the earlier checks.
            var posMatches = firstInMenu && this.Mannschaftsteil == playerSlotView.SlotConfig.Mannschaftsteil;
            posMatches &= this.SpielerPos == playerSlotView.SlotConfig.Position;
            if (posMatches && !isOccupied && !IsInstanceVisible)
            {
                // Set before building, so instances that evaluate after this one reset instead of
                // showing a second arrow.
                IsInstanceVisible = true;
                this.BuildComponent(schritt);
            }
            else
            {
                this.ResetComponent();
            }
        }

        protected override void BuildComponentInternal(System.Action<GameObject> callback)
        {
            base.BuildComponentInternal(go =>
            {
                callback(go);
            });
        }
    }
}
