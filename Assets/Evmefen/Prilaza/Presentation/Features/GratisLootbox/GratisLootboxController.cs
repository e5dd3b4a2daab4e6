/*
 * Drives the free lootbox building screen. It pushes the tooltip, charge slots, titles, upgrade
 * button and timer state to GratisLootboxView. It keeps the current and maximum charge counts so
 * AddSlotAufladung can light one more slot without a full refresh. Init must run first: it
 * initializes the base controller, fills the view and shows it.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Features.GratisLootbox
{
    public class GratisLootboxController : Evmefen.Framework.Presentation.BaseController<GratisLootboxView>
    {
        /// <summary>
        /// Overwritten by each UpdateView call, so AddSlotAufladung counts up from the last full
        /// update.
        /// </summary>
        private int maxLootboxCharges;
        private int currentLootboxCharges;

        public void Init(DateTime lootboxTimer, Lootbox lootbox, int currentLootboxCharges, int maxLootboxCharges, GebaeudeWrapper gebaeudeWrapper)
        {
            base.Init();
            UpdateView(lootboxTimer, lootbox, currentLootboxCharges, maxLootboxCharges, gebaeudeWrapper);
            this.Show();
            

        }

        public void UpdateView(DateTime lootboxTimer, Lootbox lootbox, int currentLootboxCharges, int maxLootboxCharges, GebaeudeWrapper gebaeudeWrapper)
        {
            this.maxLootboxCharges = maxLootboxCharges;
            this.currentLootboxCharges = currentLootboxCharges;
            
            //Tooltip
            this.view.SetTooltip(lootbox, gebaeudeWrapper);
            
            //Slots aufladen
            this.view.SetLootboxSlots(this.currentLootboxCharges, this.maxLootboxCharges);
            
            this.view.SetTitles(lootbox.Name, gebaeudeWrapper);
            // Hides the upgrade button once the building is at its maximum level.
            this.view.SetAufwertenButtonState(!gebaeudeWrapper.IsBuildingMaxLevel);

            // A timer still in the future makes the view count down; one at or past now shows the
            // ready text. For example, a timer 30 s ahead calls SetRemainingTime.
            var timeDiff = lootboxTimer - DateTime.Now;
            var seconds = (timeDiff.TotalSeconds);
            if (seconds > 0)
            {
                this.view.SetRemainingTime(lootboxTimer);
            }
            else
            {
                this.view.SetTimerOver();
            }
        }

        public void AddSlotAufladung()
        {
            // There is no clamp here. SetLootboxSlots only loops up to the maximum, so charges
            // above it light no extra slot.
            this.currentLootboxCharges++;
            this.view.SetLootboxSlots(this.currentLootboxCharges, this.maxLootboxCharges);
        }
    }
}
