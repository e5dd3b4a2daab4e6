/*
 * Runs the screen where players collect finished training. Each collection gives the training
 * reward to that player. At most one of those collections, picked at random when Init runs, also
 * opens the lootbox gift. While the controller is loaded, the workflow subscribes to
 * player-removed messages under its type name and forwards removals to the controller. Exit
 * cancels that subscription under the same key.
 */
namespace Evmefen.Prilaza.Application
{
    using System;
    using System.Collections.Generic;

    using global::Evmefen.Prilaza.Domain.Entities;
    using global::Evmefen.Prilaza.Domain.Repositories.Contracts;
    using global::Evmefen.Prilaza.Presentation.Features.Fusssballspieler;
    using global::Evmefen.Prilaza.Presentation.Features.TrainingAbholen;
    using global::Evmefen.Prilaza.Presentation.Features.TrainingStarten;
    using global::Evmefen.Framework.Application;
    using global::Evmefen.Framework.Platform.EventSystem;
    using global::Evmefen.Shared.Entities;
    using global::Evmefen.Shared.InversionOfControl;
    using global::Evmefen.Shared.PublishSubscribe;

    public class TrainingAbholenWorkflow : ControllerWorkflow<TrainingAbholenController>,
                                           IListenerEventPayload<TrainingAbholenPayload>
    {
        private TrainingsitemWrapper trainingsitem;
        private IList<FussballspielerCandidate> fussballspieler;

        private LootboxContentWrapper lootboxContent;
        /// <summary>
        /// Counts down once per collection while the lootbox has items. The gift opens on the
        /// collection where it is 0.
        /// </summary>
        private int lootboxTriggerTime;
        /// <summary>
        /// Shared by all instances, so workflows created in quick succession draw from one
        /// sequence.
        /// </summary>
        private static readonly Random RandomGenerator = new Random();

        public bool IsHandled(TrainingAbholenPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case TrainingAbholenPayloadEvent.Abholen:
                    IoC.Get<ITrainingsRepository>().GiveReward(eventPayload.Fussballspieler.Entity.Id, this.trainingsitem);
                    this.Controller.AbholenFussballspieler(eventPayload);

                    // The countdown runs only when there is a lootbox with at least one item.
                    if (this.lootboxContent != null && this.lootboxContent.Items != null && this.lootboxContent.Items.Count > 0)
                    {
                        // Example: with trigger 2, the third collection opens the gift. After that
                        // the value goes below zero, so the gift never opens again.
                        if (this.lootboxTriggerTime == 0)
                        {
                            new ItemGiftWorkflow(this.lootboxContent).Init();
                        }

                        this.lootboxTriggerTime--;
                    }

                    return true;

                default:
                    return false;
            }
        }

        public void Init(TrainingsitemWrapper trainingsitem, List<FussballspielerCandidate> fussballspieler, LootboxContentWrapper lootboxContent)
        {
            this.lootboxContent = lootboxContent;

            this.trainingsitem = trainingsitem;
            this.fussballspieler = fussballspieler;
            // Picks a value from 0 to Count - 1. With four candidates any of the four collections
            // can trigger the gift, and with zero candidates the value is 0.
            this.lootboxTriggerTime = RandomGenerator.Next(0, this.fussballspieler.Count);
            this.Init();
        }

        public override void Exit()
        {
            // Uses the same type-name key as the Subscribe call in ControllerLoaded, so that
            // subscription is removed before the base exit runs.
            IoC.Get<IPublishSubscribe>().Unsubscribe<FussballspielerRemovedEventData>(this.GetType().Name);
            base.Exit();
        }

        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            this.Controller.Init();
            base.ControllerLoaded(isFinishedCallback);

            this.Controller.Initialize(this.trainingsitem, this.fussballspieler);
            this.Controller.CheckKarriereEndeSlots();
            // Subscribes only after the controller has been set up, so removals are forwarded to a
            // controller that already knows the players.
            IoC.Get<IPublishSubscribe>().Subscribe<FussballspielerRemovedEventData>(this.GetType().Name, this.FussballspielerRemoved);
        }

        protected override ScreenTyp GetScreenTyp()
        {
            return ScreenTyp.TrainingAbholen;
        }

        private void FussballspielerRemoved(FussballspielerRemovedEventData eventData)
        {
            var removedPlayers = eventData.RemovedPlayers;

            // Only the FussballspielerRemoved kind is forwarded, and other kinds are ignored.
            switch (eventData.Event)
            {
                case FussballspielerEvents.FussballspielerRemoved:
                    this.Controller.OnPlayerRemoved(removedPlayers);
                    break;
            }
        }
    }
}
