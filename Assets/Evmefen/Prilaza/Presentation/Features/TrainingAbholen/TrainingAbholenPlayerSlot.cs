/*
 * One player slot on the training-collection screen. Init shows the candidate and the item's
 * effect, runs every config component on the object, and computes the level and points for items
 * that train a Faehigkeit. Touching an uncollected slot posts an Abholen payload through the event
 * system. Abholen then plays an animator trigger and marks the slot collected. Career-end
 * candidates start out collected, show their own overlay, and only spawn a fly-up text when
 * touched.
 */
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.TrainingStarten;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Evmefen.Prilaza.Platform.Loca;

namespace Evmefen.Prilaza.Presentation.Features.TrainingAbholen
{
    public class TrainingAbholenPlayerSlot : MonoBehaviour, IPointerEnterHandler, IFussballspielerCardReceiver
    {
        public FussballspielerCandidate CurrentFussballspielerCandidate;

        public FussballspielerCardView FussballspielerCardView { get; set; }
        public Button ContextMenuButton;
        public Text FlyUpLabel;

        public Image FaehigkeitIconBg;
        public Image FaehigkeitIcon;
        public Text FaehigkeitLevelLabel;
        public Text FaehigkeitPointsLabel;
        public Image FaehigkeitBarFill;

        public GameObject KarriereEndeOverlay;
        public GameObject NormalOverlay;

        public FlyUpView KarriereEndeFlyUpView;

        public bool IsAbgeholt { get; set; }

        private Animator animator;

        private TrainingsitemWrapper currentItemWrapper;

        /// <summary>
        /// This is the point total after the training item is applied, computed in
        /// SetupFaehigkeitValues. It is shown only once UpdateFaehigkeitValues runs.
        /// </summary>
        private int nextFaehigkeitsPoints;
        private int currentFaehigkeitsMaxPoints;

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Entering a slot with the left button held counts as a touch, so dragging across
            // slots touches each one.
            if (Input.GetMouseButton(0))
            {
                Touched();
            }
        }

        public void Init(FussballspielerCandidate candidate, TrainingsitemWrapper itemWrapper)
        {
            KarriereEndeFlyUpView.Init(IoC.Get<ILoca>().Get("_INTERFACE_TRAINING_CLAIM_PLAYER_CAREEREND_FLYUP_"));

            // Career-end candidates are marked collected at once, so Touched never posts an
            // Abholen event for them.
            UpdateAbholen(candidate.IsKarriereEnde);
            CurrentFussballspielerCandidate = candidate;
            currentItemWrapper = itemWrapper;
            FlyUpLabel.text = "+" + itemWrapper.Entity.Standardeffekt;

            if (itemWrapper.Faehigkeit != null)
            {
                SetupFaehigkeitValues(candidate, itemWrapper);
            }

            foreach (var config in GetComponents<ITrainingsitemWrapperConfig>())
            {
                config.UpdateView(itemWrapper);
            }

            foreach (var config in GetComponents<IItemConfig>())
            {
                config.UpdateView(itemWrapper.Entity);
            }

            foreach (var config in GetComponents<IFussballspielerCandidateConfig>())
            {
                config.Init(candidate);
            }

            // The animator is fetched here, so Abholen needs Init to have run first.
            animator = GetComponent<Animator>();
            FussballspielerCardView.Init(candidate);
            KarriereEndeOverlay.SetActive(candidate.IsKarriereEnde);
            NormalOverlay.SetActive(!candidate.IsKarriereEnde);
        }

        public void Abholen()
        {
            // Items without a Faehigkeit play the basic animation; items with one play the
            // animation that shows the Faehigkeit bar.
            if (currentItemWrapper.Faehigkeit == null)
            {
                animator.SetTrigger("ShowBasic");
            }
            else
            {
                animator.SetTrigger("ShowFaehigkeit");
            }
            UpdateAbholen(true);
        }

        /// <summary>
        /// Marks career-end candidates as collected; other candidates are left as they are.
        /// </summary>
        public void CheckAbholenKarriereEnde()
        {
            if (CurrentFussballspielerCandidate.IsKarriereEnde)
            {
                UpdateAbholen(true);
            }
        }

        public void Touched()
        {
            if (!IsAbgeholt)
            {
                IoC.Get<IEventSystem>().Notify(new TrainingAbholenPayload(TrainingAbholenPayloadEvent.Abholen, this, CurrentFussballspielerCandidate));
            }
            else if (CurrentFussballspielerCandidate.IsKarriereEnde)
            {
                KarriereEndeFlyUpView.SpawnFlyUpText();
            }
        }


        public void UpdateFaehigkeitValues()
        {
            // Moves the label and bar from the current points to the post-training points. The
            // fill is capped at 1, so 55 of 50 shows "55/50" in the label with a full bar.
            FaehigkeitPointsLabel.text = new XofYLocaVar(nextFaehigkeitsPoints, currentFaehigkeitsMaxPoints).GetValue();
            FaehigkeitBarFill.fillAmount = Mathf.Min(1f, nextFaehigkeitsPoints / (float)currentFaehigkeitsMaxPoints);
        }

        public void DisableFussballspielerInSlot()
        {
            FussballspielerCardView.SetInteractable(false);
        }

        private void SetupFaehigkeitValues(FussballspielerCandidate candidate, TrainingsitemWrapper itemWrapper)
        {
            // Finds the candidate's slot for the same Faehigkeit by Id. Without a slot, the
            // Faehigkeit counts as level 1 with 0 points.
            var faehigkeitsSlot = candidate.FaehigkeitenSlots.FirstOrDefault(x => x.Faehigkeit != null && x.Faehigkeit.Id == itemWrapper.Faehigkeit.Id);

            var currentLevel = 1;
            var currentPoints = 0;

            if (faehigkeitsSlot != null)
            {
                currentLevel = faehigkeitsSlot.Entity.Faehigkeitslevel;
                currentPoints = faehigkeitsSlot.Entity.Faehigkeitspunkte;
            }

            // The upgrade points of the current level set the bar maximum; the list is indexed by
            // level number.
            currentFaehigkeitsMaxPoints = itemWrapper.Faehigkeit.EffektstaerkeProFaehigkeitslevel[currentLevel].UpgradePunkte;

            var trainingsitemEffekt = itemWrapper.Entity.Standardeffekt;
            // Current points plus the item's Standardeffekt, for example 30 + 25 = 55.
            nextFaehigkeitsPoints += currentPoints + trainingsitemEffekt;

            // Only at max level is the total capped, so 55 becomes 50. Below max level it may
            // exceed the maximum, and UpdateFaehigkeitValues caps only the bar.
            if (faehigkeitsSlot != null && faehigkeitsSlot.IsMaxLevel)
            {
                nextFaehigkeitsPoints = Mathf.Min(nextFaehigkeitsPoints, currentFaehigkeitsMaxPoints);
            }

            FaehigkeitLevelLabel.text = currentLevel.ToString();
            // The label and bar first show the points before training; UpdateFaehigkeitValues
            // later switches them to the new total.
            FaehigkeitPointsLabel.text = new XofYLocaVar(currentPoints, currentFaehigkeitsMaxPoints).GetValue();
            FaehigkeitBarFill.color = SingletonMonoBehaviour<ColorProvider>.Instance.GetRaritaet(itemWrapper.Faehigkeit.Raritaetsstufe, false);
            FaehigkeitBarFill.fillAmount = currentPoints / (float)currentFaehigkeitsMaxPoints;
            // The icon background uses the same rarity colour as the bar.
            FaehigkeitIconBg.color = FaehigkeitBarFill.color;
        }

        /// <summary>
        /// ContextMenuButton is interactable only once the slot is collected.
        /// </summary>
        private void UpdateAbholen(bool state)
        {
            IsAbgeholt = state;
            ContextMenuButton.interactable = IsAbgeholt;
        }
    }

}
