/*
 * Builds the pitch of player slots for a selected training item and tracks which slots are filled.
 * Init hides all five row parents, then instantiates slots for each Mannschaftsteil, the Beliebig
 * count and each listed position. Each slot gets two closures: a click shows the select for that
 * slot, and a placement moves the highlight to the first empty slot and invokes
 * slotChangedCallback. The allSlots list keeps creation order, and that order decides which empty
 * slot is highlighted next.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.TrainingStarten
{
    public class TrainingStartenSpielfeld : MonoBehaviour
    {
        public Transform TorwartParent;
        public Transform AbwehrParent;
        public Transform BeliebigParent;
        public Transform MittelfeldParent;
        public Transform SturmParent;
        public GameObject PlayerSlotPrefab;
        public TrainingStartenView View;

        private Action slotChangedCallback;
        private TrainingsitemWrapper currentSelectedTrainingsIten;
        private readonly List<TrainingStartenPlayerSlot> allSlots = new List<TrainingStartenPlayerSlot>();

        /// <summary>
        /// True when every slot shows a card, and also when there are no slots.
        /// </summary>
        public bool IsEverythingSelected
        {
            get
            {
                foreach (var slot in allSlots)
                {
                    if (!slot.IsSelected)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Returns the placed players in slot creation order, skipping empty slots.
        /// </summary>
        public List<FussballspielerCandidate> GetAllSelectedFussballspieler()
        {
            return allSlots
                .Where(x => x.CurrentFussballspielerCandidate != null)
                .Select(x => x.CurrentFussballspielerCandidate).ToList();
        }

        public void Init(TrainingsitemWrapper itemWrapper, Action slotChangedCallback)
        {
            currentSelectedTrainingsIten = itemWrapper;
            var parents = new[]
            {
                TorwartParent,
                AbwehrParent,
                BeliebigParent,
                MittelfeldParent,
                SturmParent
            };

            // Rows start hidden; AddSlots activates only the rows it fills.
            foreach (var parent in parents)
                parent.gameObject.SetActive(false);

            this.slotChangedCallback = slotChangedCallback;

            allSlots.Clear();
            var entity = itemWrapper.Entity;

            var tor = itemWrapper.Mannschaftsteile[Mannschaftsteil.Tor];
            var abwehr = itemWrapper.Mannschaftsteile[Mannschaftsteil.Abwehr];
            var beliebig = entity.BeliebigePosition;
            var mittelfeld = itemWrapper.Mannschaftsteile[Mannschaftsteil.Mittelfeld];
            var sturm = itemWrapper.Mannschaftsteile[Mannschaftsteil.Sturm];

            // currentSlot counts the rows used so far, so each group starts on the next free row.
            // Example: 1 Tor slot uses row 0, 4 Abwehr slots use rows 1 and 2, and the Beliebig
            // group then starts at row 3.
            var currentSlot = 0;
            currentSlot += AddSlots(currentSlot, parents, new SlotConfig(Mannschaftsteil.Tor), tor);
            currentSlot += AddSlots(currentSlot, parents, new SlotConfig(Mannschaftsteil.Abwehr), abwehr);
            currentSlot += AddSlots(currentSlot, parents, new SlotConfig(), beliebig);
            currentSlot += AddSlots(currentSlot, parents, new SlotConfig(Mannschaftsteil.Mittelfeld), mittelfeld);
            currentSlot += AddSlots(currentSlot, parents, new SlotConfig(Mannschaftsteil.Sturm), sturm);

            // Position-specific slots follow, with each entry's PlusMinus giving its slot count.
            foreach (var slot in itemWrapper.Entity.Positionen)
            {
                currentSlot += AddSlots(currentSlot, parents, new SlotConfig(slot.Position), slot.PlusMinus);
            }
        }

        /// <summary>
        /// Counts occupied slots whose SlotConfig.Mannschaftsteil equals teil.
        /// </summary>
        public int GetCountOfFussballspieler(Mannschaftsteil teil)
        {
            var count = 0;
            foreach (var slot in allSlots)
            {
                if (slot.CurrentFussballspielerCandidate == null)
                    continue;

                if (slot.SlotConfig.Mannschaftsteil == teil)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Requires a selected slot whose placed candidate is this same instance (reference
        /// equality), because Find yields null otherwise.
        /// </summary>
        public void SetSlotWithFussballspieler(FussballspielerCandidate fussballspieler)
        {
            allSlots.Find(e => e.CurrentFussballspielerCandidate == fussballspieler
                && e.IsSelected)
                .SetFussballspielerInSlot(fussballspieler);
        }

        /// <summary>
        /// Matches by candidate Id rather than by reference. An unknown player is ignored;
        /// otherwise the slot is emptied and reopens its select, and slotChangedCallback runs.
        /// </summary>
        public void DeleteSlotWithFussballspieler(FussballspielerCandidate fussballspieler)
        {
            var deletedSlot = allSlots.Find(e => e != null && e.CurrentFussballspielerCandidate != null ? e.CurrentFussballspielerCandidate.Id == fussballspieler.Id : false);

            if (deletedSlot == null)
                return;

            deletedSlot.DeleteFussballspielerInSlot(fussballspieler);
            slotChangedCallback();
        }

        /// <summary>
        /// Clears hover previews on empty slots only and reapplies their stored highlight; filled
        /// slots keep their card.
        /// </summary>
        public void RemoveHovers()
        {
            allSlots.ForEach(m =>
            {
                if (m.CurrentFussballspielerCandidate != null)
                    return;

                m.ResetKickerCandidate();
                m.ResetHighlight();
            });
        }

        /// <summary>
        /// Instantiates count slots two per row, starting at row currentSlot, and returns the
        /// number of rows used, which is count/2 rounded up. A count of 0 or less adds nothing and
        /// returns 0. Example: count 3 places slots in rows currentSlot, currentSlot and
        /// currentSlot+1, and returns 2. Row indices past the last parent clamp to it, so surplus
        /// slots collect in the final row.
        /// </summary>
        private int AddSlots(int currentSlot, Transform[] parents, SlotConfig config, int count)
        {
            if (count <= 0)
                return 0;

            var sortingOrder = 0;

            for (var i = 0; i < count; i++)
            {
                sortingOrder = i / 2;
                var slotGo = GameObject.Instantiate(PlayerSlotPrefab);
                slotGo.transform.SetParent(parents[Mathf.Min(currentSlot + sortingOrder, parents.Length - 1)], false);
                var trainingStartenPlayerSlot = slotGo.GetComponent<TrainingStartenPlayerSlot>();
                allSlots.Add(trainingStartenPlayerSlot);
                // The first closure handles clicks. The second runs after a slot's player changes:
                // it moves the selection to the first empty slot when a player was placed, and
                // always notifies the owner.
                trainingStartenPlayerSlot.Init(config, View, currentSelectedTrainingsIten, (TrainingStartenPlayerSlot playerSlot) =>
                {
                    ShowSelectForSlot(playerSlot);
                }, (TrainingStartenPlayerSlot playerSlot) =>
                {
                    if (playerSlot.CurrentFussballspielerCandidate != null)
                        HighlightNextSlot();
                    slotChangedCallback();
                });
            }

            // Activates every row this group used; by now sortingOrder holds the last row offset.
            for (var i = 0; i <= sortingOrder; i++)
            {
                parents[Mathf.Min(currentSlot + i, parents.Length - 1)].gameObject.SetActive(true);
            }

            return sortingOrder + 1;
        }
        /// <summary>
        /// Picks the first empty slot in creation order; if every slot is filled, nothing happens.
        /// </summary>
        private void HighlightNextSlot()
        {
            foreach (var item in allSlots)
            {
                if (item.CurrentFussballspielerCandidate == null)
                {
                    ShowSelectForSlot(item);
                    return;
                }
            }
        }
        /// <summary>
        /// Keeps a single highlighted slot and opens the view's player select for that slot's
        /// config.
        /// </summary>
        private void ShowSelectForSlot(TrainingStartenPlayerSlot playerSlot)
        {
            allSlots.ForEach(x => x.UpdateHighlight(false));
            playerSlot.UpdateHighlight(true);
            View.ShowPlayerSelect(playerSlot.SlotConfig, false);
        }
    }
}
