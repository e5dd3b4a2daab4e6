/*
 * Drives the tutorial for the current section (Abschnitt) read from the tutorial repository. It
 * tracks which screen is shown and asks the TutorialController to evaluate or close tutorial
 * components for that screen. Init resets the flags, hooks command pipeline and publish/subscribe
 * events and asks for the controller; Exit undoes these and closes the overlay and coach. Screen
 * changes from payloads, UI events and repository events all end up in OnSceneEntered or
 * OnPreScene. A section ends through matching client events, finished backend commands, overlay
 * interaction or a closed presentation, all routed into SetAbschnittToFinish. That method loads
 * the next section and runs both scene handlers again.
 */
using System;
using System.Linq;
using Assets.Evmefen.Framework.Network.Commands;
using Evmefen.Prilaza.Domain.Entities.Tutorials;
using Evmefen.Prilaza.Domain.Entities.Tutorials.CommandHandler;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features;
using Evmefen.Prilaza.Presentation.Features.Bootstrap;
using Evmefen.Prilaza.Presentation.Features.Main;
using Evmefen.Prilaza.Presentation.Features.Main.BuildMenu;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;
using Evmefen.Prilaza.Presentation.Features.TutorialInfo;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Application
{
    public class TutorialWorkflow : BaseWorkflow,
        IListenerEventPayload<ClientEvent>,
        IListenerEventPayload<TutorialCoach>,
        IListenerEventPayload<TutorialToolTip>,
        IListenerEventPayload<TutorialClientEventPlayload>,
        IListenerEventPayload<TutorialRepositoryEventPayload>
    {
        //Blocking States
        bool hasShowBlockingCoach;
        /// <summary>
        /// Cleared just before a section is finished; if it is still false afterwards,
        /// OnInteractionWithTutorial closes the overlay.
        /// </summary>
        bool hasActiveToolTip;
        /// <summary>
        /// Allows at most one auto focus per section; SetAbschnittToFinish resets it.
        /// </summary>
        bool hasAutoFocus;

        //Scene Elements
        TutorialInfoWorkflow coachWorkflow;
        /// <summary>
        /// Created on the first tooltip and reused until an overlay interaction or Exit closes it.
        /// </summary>
        OverlayWorkflow overlay;


        TutorialAbschnitt currentAbschnitt;
        /// <summary>
        /// The screen that components are evaluated for; the scene handlers never set it to Coach,
        /// and a club level reward sets it to Tutorial.
        /// </summary>
        ScreenTyp currentScreenTyp;
        /// <summary>
        /// The last screen reported, Coach included; OnPreScene reads it to avoid reopening a
        /// blocking coach right after the coach screen.
        /// </summary>
        ScreenTyp lastKnownScreenTyp;
        /// <summary>
        /// Null until the FindController callback runs; EvaluateTutorial uses it without a check.
        /// </summary>
        TutorialController tutorialController;

        public bool HasActiveTutorialAbschnitt
        {
            get { return currentAbschnitt != null; }
        }


        /// <summary>
        /// Resolved again on each access; Init and Exit hook and unhook handlers through this same
        /// lookup.
        /// </summary>
        ICommandPipeline CommandPipeline
        {
            get { return IoC.Get<ICommandPipeline>(); }
        }


        ITutorialRepository TutorialRepository
        {
            get { return IoC.Get<ITutorialRepository>(); }
        }


        /// <summary>
        /// Consumes every client event. It finishes the section only when the payload equals the
        /// event the section waits for.
        /// </summary>
        public bool IsHandled(ClientEvent eventPayload)
        {
            if (currentAbschnitt == null)
            {
                return true;
            }

            if (currentAbschnitt.ClientEvent == eventPayload)
            {
                // Only these two events end a blocking coach, so the next OnPreScene may open a
                // new one.
                bool isClubLevel = eventPayload == ClientEvent.CoachClosed || eventPayload == ClientEvent.SpielerstarsLevelUp;

                if (hasShowBlockingCoach)
                {
                    if (isClubLevel)
                    {
                        hasShowBlockingCoach = false;
                    }
                }

                SetAbschnittToFinish(currentAbschnitt);
            }

            return true;
        }


        /// <summary>
        /// Hides the reused coach on every call. Blocking or null coaches return false because
        /// DisplayBlockingCoach opens those. A coach for another screen also returns false, for
        /// example CoachOnScreen Main while currentScreenTyp is Main_Baumenu.
        /// </summary>
        public bool IsHandled(TutorialCoach coach)
        {
            if (coachWorkflow != null)
            {
                coachWorkflow.SetVisible(false);
            }

            if (coach == null || coach.IsBlocking)
            {
                return false;
            }

            if (coach.CoachOnScreen != currentScreenTyp)
            {
                return false;
            }

            // A single non-blocking coach workflow is created once, then updated and shown again
            // on later coaches.
            if (coachWorkflow == null)
            {
                coachWorkflow = new TutorialInfoWorkflow();
                coachWorkflow.Init(coach);
            }
            else
            {
                coachWorkflow.UpdateController(coach, true);
                coachWorkflow.SetVisible(true);
            }

            return true;
        }


        /// <summary>
        /// Only marks that a tooltip is active and opens the overlay once; the payload itself is
        /// not read.
        /// </summary>
        public bool IsHandled(TutorialToolTip tutTip)
        {
            hasActiveToolTip = true;

            if (overlay == null)
            {
                overlay = new OverlayWorkflow(true);
                overlay.Init();
            }

            return true;
        }


        public bool IsHandled(TutorialClientEventPlayload eventPayload)
        {
            switch (eventPayload.EventType)
            {
                case TutorialEvents.FocusOnComponent:
                    // Focuses at most once per section, and only when IsOnValidMainScreen accepts
                    // the current screen.
                    bool shouldFocus = hasAutoFocus == false && IsOnValidMainScreen(currentScreenTyp);
                    if (shouldFocus == false)
                    {
                        return false;
                    }

                    hasAutoFocus = true;
                    var gebaeudeWrapper = IoC.Get<IGebaeudeRepository>()
                                             .GetGebaeudeWrapper(eventPayload.GebaeudeInstanceId);
                    new AutoFocusWorkflow(gebaeudeWrapper).Init();
                    return true;

                case TutorialEvents.ScenePrepared:
                    EvaluateTutorial();
                    return true;
            }

            return false;
        }


        /// <summary>
        /// The same payload type also arrives through the publish/subscribe handler registered in
        /// Init; SceneLeft returns false here.
        /// </summary>
        public bool IsHandled(TutorialRepositoryEventPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case TutorialRepositoryEvent.SceneEntered:
                    return OnSceneEntered(eventPayload.ScreenTyp);

                case TutorialRepositoryEvent.SceneLeft:
                    OnSceneLeft(eventPayload.ScreenTyp);
                    break;

                case TutorialRepositoryEvent.PreScene:
                    return OnPreScene(eventPayload.ScreenTyp);
            }

            return false;
        }


        public override void Init()
        {
            hasShowBlockingCoach = false;
            hasActiveToolTip = false;
            hasAutoFocus = false;

            // Both screens start at None, so no coach matches a screen until a scene is reported.
            currentScreenTyp = lastKnownScreenTyp = ScreenTyp.None;

            base.Init();

            CommandPipeline.CommandIsDone += CommandIsDone;
            CommandPipeline.CommandAdded += CommandAdded;

            IoC.Get<IPublishSubscribe>().Subscribe<EventSystemEvent>(GetType().Name, UiEventRaised);
            IoC.Get<IPublishSubscribe>().Subscribe<GebaeudeRepositoryEventsPayload>(GetType().Name, HandleGebaeudeEvents);
            IoC.Get<IPublishSubscribe>().Subscribe<TutorialRepositoryEventPayload>(GetType().Name, HandleTutorialReproEvents);
            IoC.Get<IPublishSubscribe>().Subscribe<ClublevelRepositoryEvents>(GetType().Name, ClublevelRepositoryEvent);
            // The controller arrives through a callback; until it does, tutorialController stays
            // null.
            IoC.Get<ControllerProvider>().FindController<TutorialController>(OnControllerLoaded);
            currentAbschnitt = TutorialRepository.GetCurrentTutorialAbschnitt();
        }


        public override void Exit()
        {
            base.Exit();

            CommandPipeline.CommandIsDone -= CommandIsDone;
            CommandPipeline.CommandAdded -= CommandAdded;

            IoC.Get<IPublishSubscribe>().Unsubscribe<EventSystemEvent>(GetType().Name);
            IoC.Get<IPublishSubscribe>().Unsubscribe<GebaeudeRepositoryEventsPayload>(GetType().Name);
            IoC.Get<IPublishSubscribe>().Unsubscribe<TutorialRepositoryEventPayload>(GetType().Name);
            IoC.Get<IPublishSubscribe>().Unsubscribe<ClublevelRepositoryEvents>(GetType().Name);

            if (overlay != null)
            {
                overlay.Exit();
                overlay = null;
            }

            if (coachWorkflow != null)
            {
                coachWorkflow.Exit();
                coachWorkflow = null;
            }
        }


        /// <summary>
        /// With no active section it reads the repository again; if there is still none, it closes
        /// components for the screen and returns false. The Coach screen neither changes
        /// currentScreenTyp nor starts evaluation, but is still stored as lastKnownScreenTyp. The
        /// result is whether a blocking coach is showing.
        /// </summary>
        public bool OnSceneEntered(ScreenTyp typ)
        {
            if (!HasActiveTutorialAbschnitt)
            {
                currentAbschnitt = TutorialRepository.GetCurrentTutorialAbschnitt();

                if (currentAbschnitt == null && tutorialController != null)
                {
                    tutorialController.CloseTutorialComponents(typ);
                }

                if (currentAbschnitt == null)
                {
                    return false;
                }
            }

            if (typ != ScreenTyp.Coach)
            {
                currentScreenTyp = typ;
            }

            if (typ != ScreenTyp.Coach)
            {
                EvaluateTutorial();
            }

            lastKnownScreenTyp = typ;

            return hasShowBlockingCoach;
        }


        public void OnSceneLeft(ScreenTyp typ)
        {
            if (!HasActiveTutorialAbschnitt || tutorialController == null)
            {
                return;
            }

            // Closes components of the last reported screen, not of the typ passed in, which is
            // unused.
            tutorialController.CloseTutorialComponents(lastKnownScreenTyp);
            // Clearing the flag lets the next OnPreScene open a blocking coach for the new screen.
            hasShowBlockingCoach = false;
        }


        public void EvaluateTutorial()
        {
            // The reused coach becomes visible again only through IsHandled(TutorialCoach).
            if (coachWorkflow != null)
            {
                coachWorkflow.SetVisible(false);
            }

            if (HasActiveTutorialAbschnitt)
            {
                tutorialController.EvaluateAllComponents(currentAbschnitt.Schritte, currentScreenTyp);
            }
            else
            {
                tutorialController.CloseTutorialComponents(currentScreenTyp);
            }
        }


        public void HandleBuildMenuEvent(BuildMenuEventPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                // Unlocking a building counts as entering the build menu screen.
                case BuildMenuEvents.UnlockBuilding:
                    OnSceneEntered(ScreenTyp.Main_Baumenu);
                    break;
            }
        }


        /// <summary>
        /// Opens the blocking coach for typ unless the previous screen was Coach. Either way typ
        /// becomes the last known screen, and the blocking flag is returned.
        /// </summary>
        bool OnPreScene(ScreenTyp typ)
        {
            if (!HasActiveTutorialAbschnitt)
            {
                return false;
            }

            if (coachWorkflow != null)
            {
                coachWorkflow.SetVisible(false);
            }

            if (typ != ScreenTyp.Coach)
            {
                currentScreenTyp = typ;
            }

            if (lastKnownScreenTyp != ScreenTyp.Coach)
            {
                DisplayBlockingCoach(typ);
            }

            lastKnownScreenTyp = typ;

            return hasShowBlockingCoach;
        }


        void OnInteractionWithTutorial()
        {
            // Cleared before finishing, so a tooltip raised while the next section starts sets it
            // again and keeps the overlay open.
            hasActiveToolTip = false;
            SetAbschnittToFinish(currentAbschnitt);

            if (hasActiveToolTip == false)
            {
                overlay.Exit();
                overlay = null;
            }
        }


        void OnControllerLoaded(TutorialController ctrl)
        {
            ctrl.Init();
            tutorialController = ctrl;
        }


        /// <summary>
        /// Maps a finished backend-event command to the section it completes, through a handler
        /// chosen by the command's BackendEvent.
        /// </summary>
        void CommandIsDone(ICommand command)
        {
            if (!HasActiveTutorialAbschnitt)
            {
                return;
            }

            var cmd = command as IBackendEventCommand;
            if (cmd == null)
            {
                return;
            }

            var handler = IoC.Get<ITutorialCommandHandlerProvider>().GetTutorialCommandHandler(cmd.BackendEvent);
            if (handler == null)
            {
                return;
            }


            var abschnitt = handler.GetAbschnitt(cmd, IoC.Get<ITutorialRepository>().GetWrapper());


            // Special case: the handler found no section, but the current section waits for
            // AbholenTraining with TrainingItemUniqueId "any". The current section is then
            // finished instead, and the method returns at the next check.
            var inCollect = abschnitt == null
                            && currentAbschnitt.BackendEvents.Any(m => m == BackendEvent.AbholenTraining)
                            && currentAbschnitt.AbschlussBedingung.TrainingItemUniqueId == "any";

            if (inCollect)
            {
                SetAbschnittToFinish(currentAbschnitt);
            }

            if (abschnitt == null)
            {
                return;
            }


            SetAbschnittToFinish(abschnitt);
        }


        /// <summary>
        /// Unlike CommandIsDone, this runs even with no active section and lets the cache handler
        /// see the command when it is queued.
        /// </summary>
        void CommandAdded(ICommand command)
        {
            var cmd = command as IBackendEventCommand;
            if (cmd == null)
            {
                return;
            }

            var handler = IoC.Get<ITutorialCommandHandlerProvider>().GetTutorialCommandCacheHandler(cmd.BackendEvent);

            if (handler == null)
            {
                return;
            }

            handler.HandleCache(cmd);
        }


        /// <summary>
        /// With no blocking coach for the screen, it clears the flag. Otherwise a new coach
        /// workflow or the alternative scene opens only if none is showing yet. The new
        /// TutorialInfoWorkflow is not stored. The flag stays true until OnSceneLeft, a CoachClosed
        /// or SpielerstarsLevelUp event, or a screen without a coach.
        /// </summary>
        void DisplayBlockingCoach(ScreenTyp typ)
        {
            var coach = TutorialRepository.GetCoachByScreenTyp(typ, true);
            if (coach == null)
            {
                hasShowBlockingCoach = false;
                return;
            }

            if (coachWorkflow != null)
            {
                coachWorkflow.SetVisible(false);
            }

            if (!hasShowBlockingCoach)
            {
                if (coach.BlockingCoachAlternativeScene == TutorialAlternativeScenes.None)
                {
                    new TutorialInfoWorkflow().Init(coach);
                }
                else
                {
                    OpenAlternativeCoachScene(coach);
                }
            }

            hasShowBlockingCoach = true;
        }


        /// <summary>
        /// Dispatches on the payload's type; a ScreenTyp payload counts as entering that screen,
        /// and other types are ignored.
        /// </summary>
        void UiEventRaised(EventSystemEvent eventEvent)
        {
            if (eventEvent.EventPayloadType == typeof(ScreenTyp))
            {
                ScreenTyp view = (ScreenTyp) eventEvent.EventPayload;
                OnSceneEntered(view);
                return;
            }

            if (eventEvent.EventPayloadType == typeof(VereinsgelaendeEventPayload))
            {
                HandleVereinsgelaendeEvents((VereinsgelaendeEventPayload) eventEvent.EventPayload);
                return;
            }

            if (eventEvent.EventPayloadType == typeof(BaustellenEvents))
            {
                HandleBaustellenEvents((BaustellenEvents) eventEvent.EventPayload);
                return;
            }

            if (eventEvent.EventPayloadType == typeof(MainEvents))
            {
                HandleMainEvents((MainEvents) eventEvent.EventPayload);
                return;
            }

            if (eventEvent.EventPayloadType == typeof(BuildMenuEventPayload))
            {
                HandleBuildMenuEvent((BuildMenuEventPayload) eventEvent.EventPayload);
                return;
            }

            if (eventEvent.EventPayloadType == typeof(OverlayEvents))
            {
                HandleOverlayEvents((OverlayEvents) eventEvent.EventPayload);
                return;
            }

            if (eventEvent.EventPayloadType == typeof(PresentationEvents))
            {
                HandlePresentationEvents((PresentationEvents) eventEvent.EventPayload);
                return;
            }
        }


        void HandleVereinsgelaendeEvents(VereinsgelaendeEventPayload eventData)
        {
            switch (eventData.Event)
            {
                case VereinsgelaendeEvents.ScenePrepared:
                    EvaluateTutorial();
                    break;
            }
        }


        void HandleOverlayEvents(OverlayEvents eventData)
        {
            switch (eventData)
            {
                case OverlayEvents.Interacted:
                    OnInteractionWithTutorial();
                    break;
            }
        }


        void HandleMainEvents(MainEvents events)
        {
            switch (events)
            {
                // While a blocking coach shows, returning from the build menu does not re-evaluate
                // the main screen.
                case MainEvents.ReturnFromBuildMenu:
                    if (hasShowBlockingCoach)
                    {
                        return;
                    }

                    OnSceneEntered(ScreenTyp.Main);
                    break;

                case MainEvents.HideMainMenu:
                    OnSceneEntered(ScreenTyp.Welcome);
                    break;
            }
        }


        void HandleBaustellenEvents(BaustellenEvents events)
        {
            switch (events)
            {
                case BaustellenEvents.FertigstellenInteracted:
                case BaustellenEvents.HideView:
                    OnSceneEntered(ScreenTyp.Main);
                    break;
            }
        }


        void HandleGebaeudeEvents(GebaeudeRepositoryEventsPayload payload)
        {
            switch (payload.Event)
            {
                // A building finished but not collected re-evaluates on Main or Welcome; instant
                // completion and collection only on Main.
                case GebaeudeRepositoryEvents.GebaeudeFertiggestelltNichtAbgeholt:
                    if (currentScreenTyp == ScreenTyp.Main || currentScreenTyp == ScreenTyp.Welcome)
                    {
                        OnSceneEntered(ScreenTyp.Main);
                    }

                    break;
                case GebaeudeRepositoryEvents.GebaeudeSofortFertiggestellt:
                case GebaeudeRepositoryEvents.GebaeudeAbgeholt:
                    if (currentScreenTyp == ScreenTyp.Main)
                    {
                        OnSceneEntered(ScreenTyp.Main);
                    }

                    break;
            }
        }


        void HandleTutorialReproEvents(TutorialRepositoryEventPayload payload)
        {
            switch (payload.Event)
            {
                case TutorialRepositoryEvent.SceneEntered:
                    OnSceneEntered(payload.ScreenTyp);
                    break;
                case TutorialRepositoryEvent.SceneLeft:
                    OnSceneLeft(payload.ScreenTyp);
                    break;
            }
        }


        void ClublevelRepositoryEvent(ClublevelRepositoryEvents clublevelRepositoryEvents)
        {
            switch (clublevelRepositoryEvents)
            {
                case ClublevelRepositoryEvents.ClublevelupBelohnungReceived:
                    // The next scene handlers then see Tutorial as the current screen.
                    currentScreenTyp = ScreenTyp.Tutorial;
                    break;
            }
        }


        /// <summary>
        /// Stores the finish first. If the finished section belongs to another chapter (KapitelId)
        /// than the current one, nothing else changes. Otherwise it loads the next section and runs
        /// OnSceneEntered and OnPreScene for the current screen. OnSceneEntered then sets
        /// lastKnownScreenTyp to that screen, so OnPreScene checks for a blocking coach. If no next
        /// section exists, OnSceneEntered returns early and OnPreScene does nothing.
        /// </summary>
        void SetAbschnittToFinish(TutorialAbschnitt abschnitt)
        {
            TutorialRepository.SetToFinish(abschnitt);

            if (currentAbschnitt != null && abschnitt.KapitelId != currentAbschnitt.KapitelId)
            {
                return;
            }

            currentAbschnitt = TutorialRepository.GetCurrentTutorialAbschnitt();
            lastKnownScreenTyp = ScreenTyp.Tutorial;

            hasAutoFocus = false;

            OnSceneEntered(currentScreenTyp);
            OnPreScene(currentScreenTyp);
        }


        void HandlePresentationEvents(PresentationEvents eventData)
        {
            switch (eventData)
            {
                // A closed presentation finishes the section only when that section waits for
                // ShowVereinsRegionWelt.
                case PresentationEvents.Closed:
                    if (HasActiveTutorialAbschnitt)
                    {
                        if (currentAbschnitt.ClientEvent == ClientEvent.ShowVereinsRegionWelt)
                        {
                            SetAbschnittToFinish(currentAbschnitt);
                        }
                    }

                    break;
            }
        }


        /// <summary>
        /// True only for Main after a screen other than build menu, Welcome or Tutorial; for
        /// example Main after Main gives true, Main after Welcome gives false.
        /// </summary>
        bool IsOnValidMainScreen(ScreenTyp typ)
        {
            bool isExpectedScreen = (typ == ScreenTyp.Main);
            bool isValidLastKnownScreen = true;

            isValidLastKnownScreen &= lastKnownScreenTyp != ScreenTyp.Main_Baumenu;
            isValidLastKnownScreen &= lastKnownScreenTyp != ScreenTyp.Welcome;
            isValidLastKnownScreen &= lastKnownScreenTyp != ScreenTyp.Tutorial;

            return (isExpectedScreen && isValidLastKnownScreen);
        }


        /// <summary>
        /// Publishes the coach so the subscriber for alternative scenes opens it; no
        /// TutorialInfoWorkflow is created on this path.
        /// </summary>
        void OpenAlternativeCoachScene(TutorialCoach coach)
        {
            TutorialAlternativeScenePayload payload = new TutorialAlternativeScenePayload(coach);
            IoC.Get<IPublishSubscribe>().Publish(payload);
        }
    }
}
