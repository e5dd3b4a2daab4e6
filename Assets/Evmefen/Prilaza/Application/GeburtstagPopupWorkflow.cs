/*
 * Shows the birthday popup for one player candidate and turns the popup's button events into
 * repository calls. A claim or a career end is sent to IFussballspielerRepository, and its
 * callback queues a BirthdayClaimed publish through RegisterOnExit before calling Exit.
 * GeburtstagWorkflow receives that publish and decides on timers and follow-up popups. Frische
 * events are passed straight to the controller.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features.FussballspielerAufstieg;
using Evmefen.Prilaza.Presentation.Features.GeburtstagsPopup;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using System;
using System.Collections.Generic;

namespace Evmefen.Prilaza.Application {
    public class GeburtstagPopupWorkflow : ControllerWorkflow<GeburtstagPopupController>, IListenerEventPayload<GeburtstagEventPayload>, IListenerEventPayload<FussballspielerAufstiegEvents>, IPresentationActivatable {

        /// <summary>
        /// Both values are kept only until the controller has loaded and are then handed to
        /// Controller.Init.
        /// </summary>
        private readonly FussballspielerCandidate candidate;
        private readonly bool isVertragVerlaengern;

        #region Construction

        public GeburtstagPopupWorkflow(FussballspielerCandidate candidate, bool isVertragVerlaengern) {
            this.candidate = candidate;
            this.isVertragVerlaengern = isVertragVerlaengern;
        }

        #endregion Construction

        #region IListenerEventPayload implementation

        /// <summary>
        /// Claim and Close report the event as handled; KarriereEnde returns false, and
        /// GeburtstagWorkflow has its own KarriereEnde case that recounts the open birthdays.
        /// </summary>
        public bool IsHandled(GeburtstagEventPayload eventPayload) {
            switch(eventPayload.Event) {
                case GeburtstagEventType.ClaimBirthday:
                    ClaimBirthdays(eventPayload.Fussballspieler);
                    return true;

                case GeburtstagEventType.Close:
                    Exit();
                    return true;

                case GeburtstagEventType.KarriereEnde:
                    // The payload is captured so that the callback can publish the same player
                    // guids together with the families the repository returns.
                    IoC.Get<IFussballspielerRepository>().AcceptKarriereEndeBirthdays(eventPayload.Fussballspieler, family => AcceptKarriereEndeBirthdaysCallback(family, eventPayload));
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Every AufstiegEvents value reports handled, including values that have no case here.
        /// </summary>
        public bool IsHandled(FussballspielerAufstiegEvents eventPayload) {
            switch(eventPayload) {
                case FussballspielerAufstiegEvents.IncrementFrische:
                    Controller.IncrementFrische();
                    break;

                case FussballspielerAufstiegEvents.SetNewMaxFrische:
                    Controller.SetNewMaxFrische();
                    break;
            }
            return true;
        }

        #endregion IListenerEventPayload implementation

        #region ControllerWorkflow implementation

        /// <summary>
        /// Init must run before the base call, so the controller is set up before the workflow's
        /// load-finished callback runs.
        /// </summary>
        protected override void ControllerLoaded(Action isFinishedCallback) {
            Controller.Init(candidate, isVertragVerlaengern);
            base.ControllerLoaded(isFinishedCallback);
        }

        protected override ScreenTyp GetScreenTyp() {
            return ScreenTyp.GeburtstagPopup;
        }

        #endregion ControllerWorkflow implementation

        /// <summary>
        /// The publish is queued before Exit is called, which ties the BirthdayClaimed notification
        /// to this popup's exit.
        /// </summary>
        private void AcceptKarriereEndeBirthdaysCallback(IList<FamilyContainer> familyList, GeburtstagEventPayload eventPayload) {
            RegisterOnExit(() => {
                GeburtstagEventPayload payLoad = new GeburtstagEventPayload(eventPayload.Fussballspieler, familyList, GeburtstagEventType.BirthdayClaimed);
                IoC.Get<IPublishSubscribe>().Publish(payLoad);
            });
            Exit();
        }

        /// <summary>
        /// The callback's nachwuchsFamilies list travels with the claimed guids in the
        /// BirthdayClaimed payload, which GeburtstagWorkflow uses to open a NachwuchsPopup.
        /// </summary>
        private void ClaimBirthdays(List<Guid> spielerGuids) {
            IoC.Get<IFussballspielerRepository>().ClaimBirthdays(
                spielerGuids,
                nachwuchsFamilies => {
                    RegisterOnExit(() => {
                        GeburtstagEventPayload payLoad = new GeburtstagEventPayload(spielerGuids, nachwuchsFamilies, GeburtstagEventType.BirthdayClaimed);
                        IoC.Get<IPublishSubscribe>().Publish(payLoad);
                    });
                    Exit();
                });
        }
    }
}
