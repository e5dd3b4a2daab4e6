/*
 * Runs the match-result screen: it stores the match report and league table, builds an
 * ErgebnisModel when the controller has loaded, and reacts to the events the result view raises.
 * Claiming adds the spectator income to the euro resources and publishes a tracking event; replay
 * exits the workflow; closing notifies Closed and registers an Ended notification for when the
 * workflow exits. Init must come before the controller loads, because ControllerLoaded reads the
 * stored report.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform.Logging;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Ergebnis
{
    public class ErgebnisWorkflow : ControllerWorkflow<ErgebnisController>, IListenerEventPayload<ErgebnisEvents>
    {
        private List<LigaTabelleEntryWrapper> ligaData;
        Evmefen.Shared.Entities.Spielbericht Spielbericht { get; set; }
        
        public void Init(Evmefen.Shared.Entities.Spielbericht spielbericht, List<LigaTabelleEntryWrapper> ligaData)
        {
            base.Init();
            this.Spielbericht = spielbericht;
            this.ligaData = ligaData;
        }

        public bool IsHandled(ErgebnisEvents eventPayload)
        {
            switch (eventPayload)
            {
                case ErgebnisEvents.CloseScreen:
                    // The exit callback is registered before Closed is notified, so Ended follows
                    // once the screen's exit runs.
                    RegisterOnExit(() => EventSystem.Notify(ErgebnisEvents.Ended));
                    EventSystem.Notify(PresentationEvents.Closed);
                    return true;

                case ErgebnisEvents.ClaimMatch:
                    // The amount is read from the controller, which the view filled just before
                    // notifying ClaimMatch.
                    IoC.Get<IResourcesRepository>().Raise(ResourceType.Euro, Controller.Zuschauereinnahmen);
                    ITrackingProperties resourcesProperty = new ResourcesTrackingProperties(
                        IoC.Get<IResourcesRepository>().Get(ResourceType.Euro), $"+{Controller.Zuschauereinnahmen.ToString()}", "ClaimMatch").Init();
                    IoC.Get<IPublishSubscribe>().Publish((ITrackingEvent) new AmplitudeEvent(TrackingEvents.CashReceived, resourcesProperty));
                    return true;

                case ErgebnisEvents.Replay:
                    // Returns false after exiting, so the event is reported as not handled here.
                    Exit();
                    return false;

                case ErgebnisEvents.MoneyAnimFinished:


                    return true;
                default:
                    return false;
            }
        }

        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            // The model decides the winner from the stored report's goals, and the controller
            // passes it on to the view.
            var model = new ErgebnisModel(this.Spielbericht);
            Controller.Init(model, ligaData);

            base.ControllerLoaded(isFinishedCallback);


        }

        protected override ScreenTyp GetScreenTyp()
        {
            return ScreenTyp.SpielErgebnis;
        }
    }
}
