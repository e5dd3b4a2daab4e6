/*
 * Builds the skills tab: one skill row per non-null slot of the player, a detail card reached by
 * flipping, and a refresh after an upgrade. UpdateView must run first because it stores the
 * candidate that ShowDetails and UpdateAufwerten read. ShowDetails fills the shared detail view,
 * remembers the chosen slot and wires the upgrade button to a FaehigkeitAufwerten event.
 * UpdateAufwerten flips the card back and re-initialises the row whose slot matches the remembered
 * one.
 */
namespace Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails
{
    using System.Collections.Generic;
    using System.Linq;
    using Evmefen.Prilaza.Domain.Entities;
    using Evmefen.Prilaza.Presentation.Generic.Configs;
    using Evmefen.Prilaza.Presentation.Loca.Vars;
    using Evmefen.Shared.InversionOfControl;
    using UnityEngine;
    using UnityEngine.UI;
    using Evmefen.Framework.Platform.EventSystem;
    using System;

    public class FussballspielerDetailsTabFaehigkeiten : MonoBehaviour
    {
        public GameObject FaehigkeitenPrefab;
        public FlipAnimation FlipAnimation;
        public Transform Parent;
        public FussballspielerDetailsFaehigkeitView FaehigkeitView;

        public Text UpgradeCostText;
        public Text ClublevelGainText;
        public Text ClublevelText;
        public Text FaehigkeitGainText;

        public Button UpgradeButton;
        public ButtonStateView UpgradeButtonStateView;
        public ItemDetails.GeneralItemIconConfig ItemIconConfig;

        /// <summary>
        /// Rows created by UpdateView; they are destroyed and rebuilt on every UpdateView call.
        /// </summary>
        private readonly List<FussballspielerDetailsFaehigkeitView> faehigkeitsDetailViews = new List<FussballspielerDetailsFaehigkeitView>();

        private FussballspielerCandidate fussballspielerCandidate;
        private FaehigkeitsslotWrapper selectedFaehigkeit;

        public void UpdateView(FussballspielerCandidate candidate)
        {
            this.fussballspielerCandidate = candidate;

            // Unity destroys objects at the end of the frame, so the old rows still exist briefly
            // next to the new ones.
            this.faehigkeitsDetailViews.ForEach(x => Destroy(x.gameObject));
            this.faehigkeitsDetailViews.Clear();

            this.FlipAnimation.FlipInstant(true);

            for (var i = 0; i < candidate.FaehigkeitenSlots.Count; i++)
            {
                var faehigkeit = candidate.FaehigkeitenSlots[i];
                // Null slots get no row, so row indices need not match slot indices;
                // UpdateAufwerten therefore finds the row by slot, not by index.
                if (faehigkeit == null)
                {
                    continue;
                }

                var faehigkeitGo = Instantiate(this.FaehigkeitenPrefab);
                faehigkeitGo.transform.SetParent(this.Parent, false);

                var fussballspielerDetailsFaehigkeitView = faehigkeitGo.GetComponent<FussballspielerDetailsFaehigkeitView>();
                this.faehigkeitsDetailViews.Add(fussballspielerDetailsFaehigkeitView);

                // den View deaktivieren, s.d. OnEnable erst nach dem Initialisieren aufgerufen wird
                faehigkeitGo.SetActive(false);
                fussballspielerDetailsFaehigkeitView.Init(candidate, faehigkeitsSlot: faehigkeit);
                // View wieder aktivieren
                faehigkeitGo.SetActive(true);
            }
        }

        /// <summary>
        /// Fills the detail card from the slot's current-level entry, which holds the effect gain,
        /// the upgrade cost and the club level reward of the next upgrade. The caller decides
        /// through canAufwerten whether the upgrade button is enabled.
        /// </summary>
        public void ShowDetails(FaehigkeitsslotWrapper payload, int clublevel, bool canAufwerten)
        {
            this.FaehigkeitView.Init(this.fussballspielerCandidate, payload);

            var currentLevel = payload.Faehigkeit.EffektstaerkeProFaehigkeitslevel[payload.Entity.Faehigkeitslevel];

            this.FaehigkeitGainText.text = currentLevel.Effektstaerke.ToSignWithNumberLocaVar().GetValue();
            this.UpgradeCostText.text = currentLevel.UpgradeKosten.ToString();
            this.ClublevelGainText.text = currentLevel.BelohungClublevelPunkte.ToSignWithNumberLocaVar().GetValue();
            this.ClublevelText.text = clublevel.ToString();
            
            this.UpgradeButton.interactable = canAufwerten;
            // The state view is refreshed after interactable is set, so that it sees the new
            // value.
            this.UpgradeButtonStateView.UpdateView();

            // Old listeners are removed so that repeated ShowDetails calls do not send several
            // upgrade events for a single click.
            this.UpgradeButton.onClick.RemoveAllListeners();
            this.UpgradeButton.onClick.AddListener(() =>
            {
                IoC.Get<IEventSystem>().Notify(new FussballspielerDetailsEventPayload(FussballspielerDetailsEvent.FaehigkeitAufwerten, payload));
            });

            this.FlipAnimation.FlipCards();
            // This is stored after flipping so that UpdateAufwerten can later find this slot
            // again.
            this.selectedFaehigkeit = payload;

            this.ItemIconConfig.UpdateView(payload.Item);
        }

        public void UpdateAufwerten()
        {
            this.FlipAnimation.FlipCards();

            FaehigkeitsslotWrapper slotToUpdate = null;
            for (var i = 0; i < this.fussballspielerCandidate.FaehigkeitenSlots.Count; i++)
            {
                // The cast to object forces reference comparison, so only the exact wrapper passed
                // to ShowDetails matches, not an equal copy.
                if ((object)this.fussballspielerCandidate.FaehigkeitenSlots[i] == this.selectedFaehigkeit)
                {
                    slotToUpdate = this.fussballspielerCandidate.FaehigkeitenSlots[i];
                    break;
                }
            }

            // Nothing is refreshed when the remembered slot is no longer in the candidate's list.
            if (slotToUpdate == null)
            {
                return;
            }

            // First throws InvalidOperationException when no row holds a slot equal to the found
            // one.
            var viewToUpdate = this.faehigkeitsDetailViews.First(x => slotToUpdate.Equals(x.FaehigkeitsslotWrapper));
            viewToUpdate.Init(this.fussballspielerCandidate, this.selectedFaehigkeit);
        }
    }
}
