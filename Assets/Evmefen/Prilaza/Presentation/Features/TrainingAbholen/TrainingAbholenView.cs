/*
 * Runs the screen for collecting players from a training. Init fills the training card with its
 * details button disabled, sets the localized OK and flyout texts, and builds the slot field.
 * After each collect or career-end check, the screen re-evaluates whether every slot is collected,
 * and that result gates the OK button.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude;
using Evmefen.Prilaza.Presentation.Features.TrainingStarten;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.TrainingAbholen
{
    public class TrainingAbholenView : BaseView
    {
        public TrainingsCardView TrainingsCard;
        public TrainingAbholenSpielfeld Spielfeld;
        public Button OkButton;
        public GameObject OkButtonFlyOutTrigger;
        public FlyUpView OkButtonFlyOut;
        public Text OkButtonText;
        private IList<FussballspielerCandidate> fussballspieler;

        public void Init(TrainingsitemWrapper itemWrapper, IList<FussballspielerCandidate> fussballspieler)
        {
            this.fussballspieler = fussballspieler;
            TrainingsCard.Init(itemWrapper, false);
            OkButtonText.text = IoC.Get<ILoca>().Get("_INTERFACE_BUTTON_OK_");
            OkButtonFlyOut.Init(IoC.Get<ILoca>().Get("_INTERFACE_BUTTON_END_TRAINING_DISABLED_"));
            Spielfeld.Init(itemWrapper, this.fussballspieler);
        }

        /// <summary>
        /// Slots are matched to removedPlayers by candidate Id.
        /// </summary>
        public void OnPlayerRemoved(IList<FussballspielerCandidate> removedPlayers)
        {
            Spielfeld.LockSlots(removedPlayers);
        }

        public void SpawnFlyout()
        {
            OkButtonFlyOut.SpawnFlyUpText();
        }

        /// <summary>
        /// The slot is marked before the OK state is recomputed, so the check already counts it.
        /// </summary>
        public void AbholenFussballspieler(TrainingAbholenPayload payload)
        {
            payload.Slot.Abholen();
            OnFussballspielerAbgeholt();
        }

        public void CheckKarriereEndeSlots()
        {
            Spielfeld.CheckKarriereEndeSlots();
            OnFussballspielerAbgeholt();
        }

        /// <summary>
        /// The flyout trigger is active exactly when OK is not interactable. The tutorial
        /// evaluation event fires on every call that finds everything collected, so repeated calls
        /// notify repeatedly.
        /// </summary>
        private void OnFussballspielerAbgeholt()
        {
            OkButton.interactable = Spielfeld.IsEverythingAbgeholt;
            OkButtonFlyOutTrigger.SetActive(!OkButton.interactable);
            if (OkButton.interactable)
            {
                var eventSystem = IoC.Get<IEventSystem>();
                eventSystem.Notify(new TutorialClientEventPlayload(TutorialEvents.EvaluateTutorial));
            }
        }
    }
}
