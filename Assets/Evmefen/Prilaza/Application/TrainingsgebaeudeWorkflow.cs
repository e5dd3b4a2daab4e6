/*
 * Runs the training building screen for one building instance and routes its events to
 * sub-workflows and repositories. IsHandled dispatches on the event. Starting a training opens
 * TrainingStartenWorkflow, whose ConfigureTraining result comes back here and becomes a
 * StartTrainingRequest. Finishing and claiming are forwarded as player card events for the slot's
 * first player, and boosting shows a rewarded video whose callbacks restore music, apply the boost
 * and publish tracking. gebaeudeInstanceId is the state every repository query shares, and a boost
 * subscription opened on load is closed when hiding ends.
 */
using System;
using System.Linq;
using Assets.Evmefen.Framework.Platform;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Logging;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using Evmefen.Prilaza.Presentation.Generic.PromptPopup;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.IronSourcePlattform;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.RestEntity;
using UnityEngine;

namespace Evmefen.Prilaza.Application
{
    public class TrainingsgebaeudeWorkflow : ControllerWorkflow<TrainingsgebaeudeController>, IListenerEventPayload<TrainingsgebaeudePayload>, IPresentationActivatable
    {
        /// <summary>
        /// Defaults to 1 until Init(long) replaces it; every repository call and the boost
        /// subscription filter read it.
        /// </summary>
        private long gebaeudeInstanceId = 1;
        
        /// <summary>
        /// Returns true for each handled event and false for any other.
        /// </summary>
        public bool IsHandled(TrainingsgebaeudePayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case TrainingsgebaeudeEvent.StartTraining:
                    // The new workflow reports back through the ConfigureTraining case handled
                    // below.
                    var workflow = new TrainingStartenWorkflow();
                    workflow.Init(eventPayload.SlotId, eventPayload.TrainingsItemWrapper);
                    return true;
                case TrainingsgebaeudeEvent.TrainingsItemDetailButtonInteracted:
                    new ItemDetailsWorkflow(eventPayload.TrainingsItemWrapper, true, gebaeudeInstanceId).Init();
                    return true;
                case TrainingsgebaeudeEvent.FinishTraining:
                    // Finish and claim share FinishTraining and differ only in the card event type
                    // they send.
                    FinishTraining(eventPayload, FussballspielerCardEvents.SofortBeendenTraining);
                    return true;
                case TrainingsgebaeudeEvent.ClaimTraining:
                    FinishTraining(eventPayload, FussballspielerCardEvents.TrainingAbholen);
                    return true;
                case TrainingsgebaeudeEvent.BoostTraining:
                    // The reward here feeds only the start tracking event; RewardVideoDone reads
                    // it again once the boost arrives.
                    var reward = IoC.Get<IDataPackageRepository>().GetBoostReward();
                    // Music stays muted while the ad plays; the done and provider-failure
                    // callbacks restore it from the stored preference.
                    IoC.Get<IMusicManager>().Mute(true);
                    
                    // In the editor no ad is requested and the callbacks are called directly.
                    if (UnityEngine.Application.isEditor)
                    {
                        RewardVideoDone(default(IronSourceEventData));
                        OnBoostAdProviderFailed(default(IronSourceEventData));
                        return true;
                    }
                    
                    // The returned status is used only in the tracking event below; the outcome
                    // arrives through the three callbacks.
                    var rewardStatus = IoC.Get<IIronSourceWrapper>().ShowRewardedVideo(
                        "DefaultRewardedVideo", 
                        RewardVideoDone,
                        OnBoostAdProviderFailed,
                        OnBoostAdDeliveryFailed);
                    
                    IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.VideoAdStarted, 
                        new VideoAdStartedTrackingProperties(VideoAdBoostType.Training, reward, rewardStatus).Init()));
                    
                    // Busy indicators are cleared right after the ad request, without waiting for
                    // a callback.
                    IoC.Get<IBusyNotifier>().SetAllToDone();
                    
                    return true;
                case TrainingsgebaeudeEvent.ConfigureTraining:
                    var trainingRepository = IoC.Get<ITrainingsRepository>();
                    var request = new StartTrainingRequest();
                    // Only player ids are sent; the slot index and item id come from the payload,
                    // and the instance id comes from this workflow.
                    request.Fussballspieler = eventPayload.Fussballspieler.Select(x => x.Entity.Id).ToList();
                    request.GebaeudeInstanceId = gebaeudeInstanceId;
                    request.SlotIndex = eventPayload.SlotId;
                    request.TrainingsitemId = eventPayload.TrainingsItemWrapper.Entity.Id;
                    // The callback resolves the building id from the instance id because the item
                    // list is queried by building id, while slots and running trainings use the
                    // instance id.
                    trainingRepository.StartTraining(request, result =>
                    {
                        var gebaeudeId = IoC.Get<IGebaeudeRepository>().GetGebaeudeIdByGebaeudeInstanceId(gebaeudeInstanceId);
                        Controller.UpdateTrainingStarted(result, eventPayload.SlotId, IoC.Get<ITrainingsRepository>().GetItems(gebaeudeId));
                    });
                    return true;
                case TrainingsgebaeudeEvent.OpenAufwertenScreen:
                    new AufwertenWorkflow().Init(gebaeudeInstanceId);

                    return true;
            }
            
            return false;
        }
        
        /// <summary>
        /// Runs after the video is watched. It restores music and asks the repository for the
        /// boost; only once the repository answers does it publish the success tracking and update
        /// the controller.
        /// </summary>
        public void RewardVideoDone(IronSourceEventData eventData)
        {
            var musicMuted = IoC.Get<IPritatorPlayerPrefs>().IsMusicMuted();
            IoC.Get<IMusicManager>().Mute(musicMuted);
            
            IoC.Get<ITrainingsRepository>().BoostTraining(gebaeudeInstanceId, boost =>
            {
                var reward = IoC.Get<IDataPackageRepository>().GetBoostReward();
                IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.VideoAdFinished, 
                    new VideoAdFinishedTrackingProperties(VideoAdBoostType.Training, reward, eventData, VideoAdDeliveryEndStatus.Success).Init()));
                Controller.UpdateBoost(boost);
            });
        }

        public void Init(long gebaeudeInstanceId)
        {
            this.gebaeudeInstanceId = gebaeudeInstanceId;
            Init();
        }

        /// <summary>
        /// When the screen unlocks, the slots, boost and building are reloaded and the item select
        /// is shown again; Lock hides it.
        /// </summary>
        public override void Unlock()
        {
            base.Unlock();
            
            var gebaeudeWrapper = IoC.Get<IGebaeudeRepository>().GetGebaeudeWrapper(gebaeudeInstanceId);
            
            Refresh();
            
            Controller.ShowItemSelect(IoC.Get<ITrainingsRepository>().GetItems(gebaeudeWrapper.Entity.Id));
        }

        public override void Lock()
        {
            base.Lock();
            Controller.HideItemSelect();
        }

        public override void Exit()
        {
            base.Exit();
        }
        
        protected override ScreenTyp GetScreenTyp()
        {
            return ScreenTyp.Training;
        }

        /// <summary>
        /// Releases the GebaeudeBoost subscription from ControllerLoaded under the same key.
        /// </summary>
        protected override void OnHideEnded()
        {
            IoC.Get<IPublishSubscribe>().Unsubscribe<TrainingsablaufBoostWrapper>("GebaeudeBoost");
            base.OnHideEnded();
        }

        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            var trainingsRepository = IoC.Get<ITrainingsRepository>();
            var gebaeudeRepository = IoC.Get<IGebaeudeRepository>();
            var trainingslots = IoC.Get<IGebaeudeRepository>().GetTrainingSlotCount(gebaeudeInstanceId);
            var gebaudeWrapper = gebaeudeRepository.GetGebaeudeWrapper(gebaeudeInstanceId);
            var gebaeudeName = IoC.Get<ILoca>().Get(gebaudeWrapper.Entity.Name);
            var runningTrainings = trainingsRepository.GetRunningTrainings(gebaeudeInstanceId);
            // The multiplier is floored to an int, so 2.7 becomes 2.
            var trainingBoostMultiplier = Mathf.FloorToInt(IoC.Get<IDataPackageRepository>().GetTrainingBoostMultiplier());
            // First() throws if the building has no allowed training, so at least one is required.
            var allowedTrainings = trainingsRepository.GetAllowedTrainings(gebaudeWrapper.Entity.Id).ToList();
            // The controller receives all of its data before base.ControllerLoaded completes the
            // load.
            Controller.Init(gebaeudeName, 
                runningTrainings, 
                trainingsRepository.GetItems(gebaudeWrapper.Entity.Id), 
                trainingsRepository.GetBoost(gebaeudeInstanceId), 
                trainingBoostMultiplier, 
                allowedTrainings.First(), 
                trainingslots, 
                gebaudeWrapper);
            
            base.ControllerLoaded(isFinishedCallback);
            
            // Boost updates for other building instances are ignored by comparing them against
            // this instance id.
            IoC.Get<IPublishSubscribe>().Subscribe<TrainingsablaufBoostWrapper>("GebaeudeBoost", boost =>
            {
                if (boost.GebaeudeId == gebaeudeInstanceId)
                {
                    Controller.UpdateBoost(boost.Entity);
                }
            });
        }
        
        /// <summary>
        /// Takes the first player in the slot, or null if the slot is empty, and hands it with the
        /// given event type to the card event system.
        /// </summary>
        private void FinishTraining(TrainingsgebaeudePayload eventPayload, FussballspielerCardEvents eventType)
        {
            var trainingRepository = IoC.Get<ITrainingsRepository>();
            var fussballspielerCandidates = trainingRepository.GetAllFussballspieler(gebaeudeInstanceId, eventPayload.SlotId);
            var fussballspielerCardEventPayload = new FussballspielerCardEventPayload();
            fussballspielerCardEventPayload.EventType = eventType;
            fussballspielerCardEventPayload.FussballspielerCandidate = fussballspielerCandidates.FirstOrDefault();
            IoC.Get<IEventSystem>().Notify(fussballspielerCardEventPayload);
        }

        /// <summary>
        /// Reloads the same data as ControllerLoaded except the name, items, multiplier and allowed
        /// training.
        /// </summary>
        private void Refresh()
        {
            var gebaeudeRepository = IoC.Get<IGebaeudeRepository>();
            var trainingslots = gebaeudeRepository.GetTrainingSlotCount(gebaeudeInstanceId);
            var gebaudeWrapper = gebaeudeRepository.GetGebaeudeWrapper(gebaeudeInstanceId);
            var trainingRepository = IoC.Get<ITrainingsRepository>();
            var runningTrainings = trainingRepository.GetRunningTrainings(gebaeudeInstanceId);
            
            Controller.Refresh(runningTrainings, trainingRepository.GetBoost(gebaeudeInstanceId), trainingslots, gebaudeWrapper);
        }
        
        /// <summary>
        /// Restores music to the stored preference and tells the controller that no boost is
        /// available.
        /// </summary>
        private void OnBoostAdProviderFailed(IronSourceEventData eventData)
        {
            var musicMuted = IoC.Get<IPritatorPlayerPrefs>().IsMusicMuted();
            IoC.Get<IMusicManager>().Mute(musicMuted);
            
            Controller.OnNoBoostAvailable();
        }
        
        /// <summary>
        /// Publishes an aborted finish tracking event with an empty reward, then shows an OK prompt
        /// with no follow-up event.
        /// </summary>
        private void OnBoostAdDeliveryFailed(IronSourceEventData eventData)
        {
            IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.VideoAdFinished, 
                new VideoAdFinishedTrackingProperties(VideoAdBoostType.Training, string.Empty, eventData, VideoAdDeliveryEndStatus.Aborted).Init()));
            var loca = IoC.Get<ILoca>();
            var model = new PromptPopupModel<object>(loca.Get("_INTERFACE_TITLE_WERBEBOOST_AD_FEHLGESCHLAGEN_"), loca.Get("_INTERFACE_CONTENT_WERBEBOOST_AD_FEHLGESCHLAGEN_"), 
                PromptPopupType.Ok, null, false);
            var workflow = new PromptPopupWorkflow<object>();
            workflow.Model = model;
            workflow.Init();
        }
    }
}
