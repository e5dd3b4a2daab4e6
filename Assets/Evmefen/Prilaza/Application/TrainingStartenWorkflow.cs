/*
 * Drives the screen where players are chosen for one training slot. TrainingsgebaeudeWorkflow
 * creates it and calls Init with a slot id and a training item, which are kept until the
 * controller loads and then used to fill it with that item and the selectable players. Drag-drop
 * payloads place a player in the slot or clear it. A yes/no prompt comes first when the training
 * outlasts a final career year or the player's training points are already full, and the answers
 * return as StartTraining or CancelTraining payloads. A selection payload is checked against the
 * item's skill and, once valid, is sent back as a ConfigureTraining event before the screen exits.
 * Player update and removal messages are subscribed on load and released in Exit under the class
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Features.Fusssballspieler;
using Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails;
using Evmefen.Prilaza.Presentation.Features.TrainingStarten;
using Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using Evmefen.Prilaza.Presentation.Generic.PromptPopup;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;

namespace Evmefen.Prilaza.Application
{
    public class TrainingStartenWorkflow : ControllerWorkflow<TrainingStartenController>, 
        IListenerEventPayload<TrainingStartenPayload>, IListenerEventPayload<TrainingStartenEvents>, 
        IPresentationActivatable
    {
        /// <summary>
        /// Set by Init(int, TrainingsitemWrapper) before the controller loads; the selection path
        /// tests it for null before reading its type.
        /// </summary>
        private TrainingsitemWrapper trainingsitem;
        /// <summary>
        /// Players from the latest selection payload, kept so the TrainingValid handler can forward
        /// them after a prompt answer arrives later.
        /// </summary>
        private List<FussballspielerCandidate> selectedFussballspieler;
        /// <summary>
        /// Slot index passed back unchanged in the ConfigureTraining event.
        /// </summary>
        private int slotId;
        
        /// <summary>
        /// Drag-drop payloads are handled in the switch; any other payload value falls through and
        /// is treated as the final player selection. It always returns true. The first list entry
        /// is the candidate in every case, so the list must not be empty or the indexing throws.
        /// </summary>
        public bool IsHandled(TrainingStartenPayload eventPayload)
        {
            var candidate = eventPayload.Fussballspieler[0];

            switch (eventPayload.EventPayload)
            {
                case TrainingDragDropEvents.SlotDragEvent:

                    var fussballspieler = candidate.Entity;
                    var aufwertungEntry = IoC.Get<IDataPackageRepository>().GetFussballspielerAufwertungEntry(fussballspieler.Talent, fussballspieler.Spielerstaerke);
                    var trainingTimeSpan = trainingsitem.Entity.Dauer.ToTimeSpan();
                   
                    // The career ends inside the training if this is the player's last regular
                    // year and the training lasts at least until the next birthday; for example, a
                    // 3-day training with 2 days left before the birthday opens the prompt, and a
                    // 1-day training does not.
                    var endOfCareer = candidate.IsLastRegularYear && trainingTimeSpan >= candidate.TimeToNextBirthday;
                    
                    // True when the player already has exactly the training points that the
                    // upgrade entry for the current talent and strength requires, and the item is
                    // a standard training.
                    var maxedTrainingsBasis = (aufwertungEntry.BenoetigteTrainingspunkte == fussballspieler.Trainingspunkte && trainingsitem.Entity.Typ == TrainingsitemTyp.Standardtraining);

                    // The career prompt takes precedence when both conditions hold; either prompt
                    // delays the slot change until its answer returns through this method as
                    // StartTraining or CancelTraining.
                    if (endOfCareer)
                    {
                        var loca = IoC.Get<ILoca>();
                        var promptWorkflow = new PromptPopupWorkflow<TrainingStartenPayload>();
                        promptWorkflow.Model = new PromptPopupModel<TrainingStartenPayload>
                        {
                            Type = PromptPopupType.YesNo,
                            YesEvent = new TrainingStartenPayload(TrainingDragDropEvents.StartTraining, candidate),
                            NoEvent = new TrainingStartenPayload(TrainingDragDropEvents.CancelTraining, candidate),
                            Title = loca.Get("_SPIELERALTERUNG_KARRIERE_ENDE_FINAL_HEAD_"),
                            InfoText = loca.Get("_INTERFACE_TRAINING_PLAYER_CAREEAREND_IN_TRAINING_INFO_")
                        };
                        promptWorkflow.Init();
                    }
                    else if (maxedTrainingsBasis)
                    {
                        var loca = IoC.Get<ILoca>();
                        var promptWorkflow = new PromptPopupWorkflow<TrainingStartenPayload>();
                        promptWorkflow.Model = new PromptPopupModel<TrainingStartenPayload>
                        {
                            Type = PromptPopupType.YesNo,
                            YesEvent = new TrainingStartenPayload(TrainingDragDropEvents.StartTraining, candidate),
                            NoEvent = new TrainingStartenPayload(TrainingDragDropEvents.CancelTraining, candidate),
                            Title = loca.Get("_INTERFACE_TRAINING_SPIELER_MAX_EXP_TITLE_"),
                            InfoText = loca.Get("_INTERFACE_TRAINING_SPIELER_MAX_EXP_INFO_")
                        };
                        promptWorkflow.Init();
                    }
                    else
                    {
                        Controller.SetFussballSpielerInSlot(candidate);    
                    }
                    
                    return true;
                case TrainingDragDropEvents.StartTraining:
                    Controller.SetFussballSpielerInSlot(candidate);

                    return true;
                // Declining a prompt removes the candidate from the slot again.
                case TrainingDragDropEvents.CancelTraining:
                    Controller.DeleteFussballSpielerInSlot(candidate);
                    
                    return true;
            }

            // Stored before any prompt opens, so IsHandled(TrainingStartenEvents) still has the
            // players when the answer comes in later.
            selectedFussballspieler = eventPayload.Fussballspieler;
            if (trainingsitem != null && trainingsitem.Entity.Typ == TrainingsitemTyp.Faehigkeitstraining)
            {
                // The selection is valid at once if any non-empty skill slot of the first player
                // holds the item's skill; otherwise the user is asked, and Yes maps to
                // TrainingValid while No maps to TrainingInvalid.
                if (candidate.FaehigkeitenSlots.Where(x => x != null && x.Faehigkeit != null).Select(x => x.Faehigkeit.Id).Contains(trainingsitem.Faehigkeit.Id))
                {
                    IsHandled(TrainingStartenEvents.TrainingValid);
                }
                else
                {
                    var loca = IoC.Get<ILoca>();
                    var promptPopup = new PromptPopupWorkflow<TrainingStartenEvents>();
                    promptPopup.Model = new PromptPopupModel<TrainingStartenEvents>(loca.Get("_INTERFACE_TITLE_FAEHIGKEIT_TRAINIEREN_"),
                        loca.Get("_INTERFACE_CONTENT_FAEHIGKEIT_TRAINIEREN_"), PromptPopupType.YesNo,
                        TrainingStartenEvents.TrainingValid, TrainingStartenEvents.TrainingInvalid, true);
                    promptPopup.Init();
                }
            }
            else
            {
                IsHandled(TrainingStartenEvents.TrainingValid);
            }

            return true;
        }

        /// <summary>
        /// Both handled values end the screen, but only TrainingValid first notifies the building
        /// workflow with the slot, item and selected players, which that workflow turns into a
        /// start request. Any other value returns false.
        /// </summary>
        public bool IsHandled(TrainingStartenEvents eventPayload)
        {
            switch (eventPayload)
            {
                case TrainingStartenEvents.TrainingValid:
                    IoC.Get<IEventSystem>().Notify(
                        new TrainingsgebaeudePayload(TrainingsgebaeudeEvent.ConfigureTraining, this.slotId,
                        trainingsitem, selectedFussballspieler));
                    Exit();
                    return true;
                case TrainingStartenEvents.TrainingInvalid:
                    Exit();
                    return true;
            }

            return false;
        }
        
        /// <summary>
        /// The fields are set before the base Init so they are already in place when
        /// ControllerLoaded passes trainingsitem to the controller.
        /// </summary>
        public void Init(int slotId, TrainingsitemWrapper trainingsitem)
        {
            this.slotId = slotId;
            this.trainingsitem = trainingsitem;
            Init();
        }

        public override void Lock()
        {
            base.Lock();
            Controller.HidePlayerSelect();
        }

        public override void Exit()
        {
            // Unsubscribes with the same class-name key used in ControllerLoaded, before the base
            // exit runs.
            IoC.Get<IPublishSubscribe>().Unsubscribe<FussballspielerDetailsEventPayload>(GetType().Name);
            IoC.Get<IPublishSubscribe>().Unsubscribe<FussballspielerRemovedEventData>(GetType().Name);
            base.Exit();
        }

        protected override ScreenTyp GetScreenTyp()
        {
            return ScreenTyp.TrainingStarten;
        }

        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            // The controller's own Init runs before the base load step; the data fill and the
            // subscriptions come after it.
            Controller.Init();
            
            base.ControllerLoaded(isFinishedCallback);

            Controller.Initialize(trainingsitem, IoC.Get<IFussballspielerRepository>().GetForSelection());
            
            // Both subscriptions are keyed by the class name and are released in Exit.
            IoC.Get<IPublishSubscribe>().Subscribe<FussballspielerDetailsEventPayload>(GetType().Name, FussballspielerUpdated);
            IoC.Get<IPublishSubscribe>().Subscribe<FussballspielerRemovedEventData>(GetType().Name, FussballspielerRemoved);
        }
        
        private void FussballspielerUpdated(FussballspielerDetailsEventPayload ev)
        {
            // Only update events that carry a candidate are applied.
            if (ev.Event != FussballspielerDetailsEvent.UpdateFussballspieler || ev.CandidatePayload == null)
                return;
            
            Controller.UpdateFussballspieler(ev.CandidatePayload);
        }

        private void FussballspielerRemoved(FussballspielerRemovedEventData eventData)
        {
            var fussballspielerMultiselectEvents = eventData.Event;
            if (fussballspielerMultiselectEvents != FussballspielerEvents.FussballspielerRemoved)
                return;

            this.RemoveFromTrainingStarten(eventData.RemovedPlayers);
        }
        
        /// <summary>
        /// Player select is hidden first, then each removed player is taken out of the slot and out
        /// of the select list.
        /// </summary>
        private void RemoveFromTrainingStarten(List<FussballspielerCandidate> candidates)
        {
            Controller.HidePlayerSelect();
            for (var i = 0; i < candidates.Count; i++)
            {
                var candidate = candidates[i];
                Controller.DeleteFussballSpielerInSlot(candidate);
                Controller.RemovePlayerFromSelectList(candidate);
            }
        }
    }
}
