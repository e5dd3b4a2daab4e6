/*
 * Lays out one player slot per counted position across five row containers, two slots per row.
 * Init reads the slot counts for goal, defence, any position, midfield and attack, then one count
 * per entry of the item's Positionen. It passes each count to AddSlots, which takes candidates
 * from the front of a private copy in that order. The created slots are kept in allSlots, which
 * the other members scan, so Init must run before them.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Enums;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.TrainingAbholen
{
    public class TrainingAbholenSpielfeld : MonoBehaviour
    {
        public UnityEngine.Transform TorwartParent;
        public UnityEngine.Transform AbwehrParent;
        public UnityEngine.Transform BeliebigParent;
        public UnityEngine.Transform MittelfeldParent;
        public UnityEngine.Transform SturmParent;
        public GameObject PlayerSlotPrefab;
        private IList<FussballspielerCandidate> fussballspieler;
        private readonly List<TrainingAbholenPlayerSlot> allSlots = new List<TrainingAbholenPlayerSlot>();
        private TrainingsitemWrapper trainingsitem;

        /// <summary>
        /// With no slots, All returns true.
        /// </summary>
        public bool IsEverythingAbgeholt => allSlots.All(x => x.IsAbgeholt);


        public void Init(TrainingsitemWrapper itemWrapper, IList<FussballspielerCandidate> fussballspieler)
        {
            this.fussballspieler = fussballspieler;
            this.trainingsitem = itemWrapper;
            // AddSlots removes candidates from the front, so the copy keeps the caller's list
            // intact. The list needs at least as many entries as there are slots.
            var copy = new List<FussballspielerCandidate>(this.fussballspieler.Count);
            copy.AddRange(this.fussballspieler);
            var parents = new[]
            {
                TorwartParent,
                AbwehrParent,
                BeliebigParent,
                MittelfeldParent,
                SturmParent
            };
            foreach (var parent in parents)
            {
                parent.gameObject.SetActive(false);
            }
            allSlots.Clear();
            var tw = itemWrapper.Mannschaftsteile[Mannschaftsteil.Tor];
            var ab = itemWrapper.Mannschaftsteile[Mannschaftsteil.Abwehr];
            var be = trainingsitem.Entity.BeliebigePosition;
            var mf = itemWrapper.Mannschaftsteile[Mannschaftsteil.Mittelfeld];
            var st = itemWrapper.Mannschaftsteile[Mannschaftsteil.Sturm];
            // slotCount is a running row offset, not a slot total.
            var slotCount = 0;
            slotCount += AddSlots(slotCount, parents, copy, tw);
            slotCount += AddSlots(slotCount, parents, copy, ab);
            slotCount += AddSlots(slotCount, parents, copy, be);
            slotCount += AddSlots(slotCount, parents, copy, mf);
            slotCount += AddSlots(slotCount, parents, copy, st);
            foreach (var position in itemWrapper.Entity.Positionen)
            {
                slotCount += AddSlots(slotCount, parents, copy, position.PlusMinus);
            }
        }


        public void LockSlots(IList<FussballspielerCandidate> removedPlayers)
        {
            for (var i = 0; i < allSlots.Count; i++)
            {
                var slot = allSlots[i];
                // Matches by Id, not by reference.
                if (removedPlayers.Any(m => m.Id == slot.CurrentFussballspielerCandidate.Id)) slot.DisableFussballspielerInSlot();
            }
        }

        public void CheckKarriereEndeSlots()
        {
            foreach (var slot in allSlots)
            {
                slot.CheckAbholenKarriereEnde();
            }
        }

        /// <summary>
        /// Adds count slots starting at row currentSlot, two per row, and returns the number of
        /// rows used. Example: count 3 at row 1 puts two slots in parents[1] and one in parents[2],
        /// and returns 2. Rows follow the running offset, not the team part: with zero Tor slots,
        /// the Abwehr slots land in TorwartParent.
        /// </summary>
        private int AddSlots(int currentSlot, Transform[] parents, List<FussballspielerCandidate> candidates, int count)
        {
            if (count <= 0) return 0;
            var rowsAdded = 0;
            for (var i = 0; i < count; i++)
            {
                rowsAdded = i / 2;
                var go = UnityEngine.Object.Instantiate(PlayerSlotPrefab);
                // Rows past the last container are clamped into SturmParent.
                go.transform.SetParent(parents[Mathf.Min(currentSlot + rowsAdded, parents.Length - 1)], false);
                var controller = go.GetComponent<TrainingAbholenPlayerSlot>();
                allSlots.Add(controller);
                var fusibaCandidate = candidates[0];
                controller.Init(fusibaCandidate, trainingsitem);
                // A candidate whose career has ended still takes a slot, which is disabled at
                // once.
                if (fusibaCandidate.IsKarriereEnde) controller.DisableFussballspielerInSlot();
                candidates.RemoveAt(0);
            }

            for (int i = 0; i <= rowsAdded; i++)
            {
                parents[Mathf.Min(currentSlot + i, parents.Length - 1)].gameObject.SetActive(true);
            }
            return rowsAdded + 1;
        }
    }
}
