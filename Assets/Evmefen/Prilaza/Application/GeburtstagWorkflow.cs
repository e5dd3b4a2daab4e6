/*
 * Decides when a birthday popup may open, and reacts to the results it reports back. Scene changes
 * arrive as TutorialRepository events, and only PreScene can open a popup. It opens only on Main,
 * SpielStarten, Training or MeinTeam, and only while the cached hasClaimableBirthdays flag is set.
 * Birthday traffic comes in on two paths: IsHandled takes career events from the event system, and
 * OnGeburtstagEvent takes IncomingBirthday and BirthdayClaimed through IPublishSubscribe. Each of
 * these refreshes the cached flag from the repository's count of unclaimed birthdays.
 */
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using System;
using System.Linq;

namespace Evmefen.Prilaza.Application {

    public class GeburtstagWorkflow : BaseWorkflow, IListenerEventPayload<TutorialRepositoryEventPayload>, IListenerEventPayload<GeburtstagEventPayload> {

        #region Fields

        /// <summary>
        /// This is a cached result of GetNotClamiedBirthdays().Count &gt; 0 and is refreshed only
        /// at Init, KarriereEnde, IncomingBirthday and BirthdayClaimed.
        /// </summary>
        private bool hasClaimableBirthdays = false;
        /// <summary>
        /// Holds the screen from the latest PreScene event, so an IncomingBirthday can re-check
        /// whether a popup fits the current screen.
        /// </summary>
        private ScreenTyp currentScreenTyp;

        #endregion Fields

        #region Construction

        public GeburtstagWorkflow() {
        }

        #endregion Construction

        #region BaseWorkflow implemention

        public override void Init() {
            // The subscription key is the class name, and Exit uses the same key to unsubscribe.
            IoC.Get<IPublishSubscribe>().Subscribe<GeburtstagEventPayload>(GetType().Name, OnGeburtstagEvent);

            hasClaimableBirthdays = IoC.Get<IFussballspielerRepository>().GetNotClamiedBirthdays().Count > 0;

            base.Init();
        }

        public override void Exit() {
            base.Exit();
            IoC.Get<IPublishSubscribe>().Unsubscribe<GeburtstagEventPayload>(GetType().Name);
        }

        #endregion BaseWorkflow implemention

        #region IListenerEventPayload implementation

        /// <summary>
        /// OpenKarriereVerlaengern opens the popup for the first listed player only, in
        /// contract-extension mode. Every case returns false.
        /// </summary>
        public bool IsHandled(GeburtstagEventPayload eventPayload) {
            switch(eventPayload.Event) {
                case GeburtstagEventType.OpenKarriereVerlaengern:
                    FussballspielerCandidate candidate = IoC.Get<IFussballspielerRepository>().GetCandidate(eventPayload.Fussballspieler.First());
                    new GeburtstagPopupWorkflow(candidate, true).Init();
                    break;

                case GeburtstagEventType.SubmitKarriereVerlaengern:
                    IoC.Get<IFussballspielerRepository>().KarriereVerlaengern(eventPayload.Fussballspieler);
                    break;

                case GeburtstagEventType.KarriereEnde:
                    hasClaimableBirthdays = IoC.Get<IFussballspielerRepository>().GetNotClamiedBirthdays().Count > 0;
                    break;
            }
            return false;
        }

        /// <summary>
        /// Only PreScene can open a popup, and its return value reports whether one was opened;
        /// SceneEntered and SceneLeft always return false.
        /// </summary>
        public bool IsHandled(TutorialRepositoryEventPayload eventPayload) {
            switch(eventPayload.Event) {
                case TutorialRepositoryEvent.SceneEntered:
                    return false;

                case TutorialRepositoryEvent.SceneLeft:
                    break;

                case TutorialRepositoryEvent.PreScene:
                    currentScreenTyp = eventPayload.ScreenTyp;
                    return OnSceneEntered(eventPayload.ScreenTyp);
            }

            return false;
        }

        #endregion IListenerEventPayload implementation

        #region Methods

        /// <summary>
        /// After a claim, the birthday timer restarts only when no unclaimed birthdays remain. Only
        /// the first family in the list gets a NachwuchsPopup.
        /// </summary>
        private void OnGeburtstagEvent(GeburtstagEventPayload eventData) {
            switch(eventData.Event) {
                case GeburtstagEventType.IncomingBirthday:
                    hasClaimableBirthdays = IoC.Get<IFussballspielerRepository>().GetNotClamiedBirthdays().Count > 0;
                    // This tries the popup at once on the current screen instead of waiting for
                    // the next scene change.
                    OnSceneEntered(currentScreenTyp);
                    break;

                case GeburtstagEventType.BirthdayClaimed:
                    hasClaimableBirthdays = IoC.Get<IFussballspielerRepository>().GetNotClamiedBirthdays().Count > 0;
                    if(!hasClaimableBirthdays) {
                        IoC.Get<IFussballspielerRepository>().RestartBirthdayTimer();
                    }

                    var families = eventData.NachwuchsFamilies;
                    if(families != null && families.Count > 0) {
                        new NachwuchsPopupWorkflow(families.First()).Init();
                    }
                    break;
            }
        }

        /// <summary>
        /// First() assumes a non-empty list; this is reached only after CanShowPopup has seen
        /// hasClaimableBirthdays set.
        /// </summary>
        private void HandleNotClaimedBirthdays() {
            var notClaimedBirthdays = IoC.Get<IFussballspielerRepository>().GetNotClamiedBirthdays();
            new GeburtstagPopupWorkflow(notClaimedBirthdays.First(), false).Init();
        }

        /// <summary>
        /// For example, on Training with the flag set, the popup opens and the result is true; on
        /// GeburtstagPopup the screen check fails and the result is false.
        /// </summary>
        private bool OnSceneEntered(ScreenTyp typ) {
            if(!CanShowPopup(typ)) {
                return false;
            }

            HandleNotClaimedBirthdays();

            return true;
        }

        /// <summary>
        /// The screen check comes first. The flag is only read here, so a stale flag counts until
        /// one of the refresh points runs.
        /// </summary>
        private bool CanShowPopup(ScreenTyp typ) {
            return IsAllowedToHandleBirthdays(typ) && hasClaimableBirthdays;
        }
        private void OnSceneLeft(ScreenTyp typ) {
        }

        private bool IsAllowedToHandleBirthdays(ScreenTyp typ) {
            switch(typ) {
                case ScreenTyp.Main:
                case ScreenTyp.SpielStarten:
                case ScreenTyp.Training:
                case ScreenTyp.MeinTeam:
                    return true;

                default:
                    return false;
            }
        }

        #endregion Methods
    }
}
