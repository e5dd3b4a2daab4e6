/*
 * Screen for starting a training. Spielfeld holds the slots that collect the chosen players, and a
 * pick list shows candidates to drag onto them. Init stores the candidates grouped by
 * Mannschaftsteil and builds the disabled rules from the training item. It also wires StartButton
 * to send the field's selection as a TrainingStartenPayload. ShowPlayerSelect rebuilds the pick
 * list from scratch on each call, filtered by the slot's config, and HidePlayerSelect tears it
 * down. Every change made to Spielfeld through this view runs UpdateStartButton, which enables the
 * button only while Spielfeld reports IsEverythingSelected.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.FussballspielerDisabled;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Extensions;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.TrainingStarten
{
    public class TrainingStartenView : BaseView
    {
        public TrainingStartenSpielfeld Spielfeld;
        public Text ItemName;
        public Button StartButton;
        public GameObject PlayerSelect;
        public Transform PlayerSelectContent;
        public GameObject PlayerCardPrefab;

        /// <summary>
        /// This is the caller's dictionary and lists, not a copy, so UpdateFussballspieler and
        /// RemovePlayerFromSelectList change the caller's lists too.
        /// </summary>
        private Dictionary<Mannschaftsteil, List<FussballspielerCandidate>> fussballspieler;
        private readonly List<FussballspielerCardView> selectCards = new List<FussballspielerCardView>();
        private FussballspielerDisabledTrainingStarten disabledEntity;

        public void Init(TrainingsitemWrapper trainingsitemWrapper, Dictionary<Mannschaftsteil, List<FussballspielerCandidate>> fussballspieler)
        {
            this.fussballspieler = fussballspieler;
            disabledEntity = new FussballspielerDisabledTrainingStarten(trainingsitemWrapper);
            ItemName.text = Loca.Get(trainingsitemWrapper.Entity.Name);

            Spielfeld.Init(trainingsitemWrapper, UpdateStartButton);

            // Clearing first keeps a repeated Init from sending the payload once per earlier call.
            StartButton.onClick.RemoveAllListeners();
            StartButton.onClick.AddListener(() => EventSystem.Notify(new TrainingStartenPayload(Spielfeld.GetAllSelectedFussballspieler())));

            HidePlayerSelect();
            UpdateStartButton();
        }

        public void ShowPlayerSelect(SlotConfig slotConfig, bool showSelectedFussballspieler)
        {
            ClearPlayerSelect();

            var selected = Spielfeld.GetAllSelectedFussballspieler();
            foreach (var candidate in fussballspieler.Values.SelectMany(x => x))
            {
                // With showSelectedFussballspieler false, candidates already on the field are
                // skipped by Id. A Mannschaftsteil slot keeps only that Mannschaftsteil and a
                // Position slot only that exact position. Any other SlotConfigType passes both
                // checks.
                if (!showSelectedFussballspieler && selected.Any(x => x.Id == candidate.Id))
                    continue;

                if (slotConfig.Type == SlotConfigType.Mannschaftsteil && candidate.Entity.Position.GetMannschaftsteil() != slotConfig.Mannschaftsteil)
                    continue;

                if (slotConfig.Type == SlotConfigType.Position && candidate.Entity.Position != slotConfig.Position)
                    continue;

                // Disabled candidates are still listed, but their DragController is flagged
                // IsDisabled. A failed drop clears Spielfeld's hover highlights.
                var card = Instantiate(PlayerCardPrefab, PlayerSelectContent).GetComponent<FussballspielerCardView>();
                card.Init(candidate, disabledEntity);
                card.GetComponent<FussballspielerCandidateProviderConfig>().Init(candidate);
                var dragController = card.GetComponent<DragController>();
                dragController.IsDisabled = disabledEntity.IsDisabled(candidate);
                dragController.OnDropFail = Spielfeld.RemoveHovers;
                selectCards.Add(card);
            }

            PlayerSelect.SetActive(true);
        }

        public void HidePlayerSelect()
        {
            ClearPlayerSelect();
            PlayerSelect.SetActive(false);
            Spielfeld.RemoveHovers();
        }

        public void SetFussballSpielerInSpielfeldSlot(FussballspielerCandidate candidate)
        {
            Spielfeld.SetSlotWithFussballspieler(candidate);
            UpdateStartButton();
        }

        public void DeleteFussballSpielerInSpielfeldSlot(FussballspielerCandidate candidate)
        {
            Spielfeld.DeleteSlotWithFussballspieler(candidate);
            UpdateStartButton();
        }

        /// <summary>
        /// Replaces the entry with the same Id in every list. An unknown Id changes nothing, and an
        /// open pick list is not rebuilt.
        /// </summary>
        public void UpdateFussballspieler(FussballspielerCandidate candidate)
        {
            foreach (var list in fussballspieler.Values)
            {
                var index = list.FindIndex(x => x.Id == candidate.Id);
                if (index >= 0)
                    list[index] = candidate;
            }
        }

        public void RemovePlayerFromSelectList(FussballspielerCandidate candidate)
        {
            foreach (var list in fussballspieler.Values)
                list.RemoveAll(x => x.Id == candidate.Id);
        }

        /// <summary>
        /// The cards are destroyed and the list is emptied at once, so the next rebuild starts from
        /// an empty list.
        /// </summary>
        private void ClearPlayerSelect()
        {
            foreach (var card in selectCards)
                Destroy(card.gameObject);
            selectCards.Clear();
        }

        private void UpdateStartButton()
        {
            StartButton.interactable = Spielfeld.IsEverythingSelected;
        }
    }
}
