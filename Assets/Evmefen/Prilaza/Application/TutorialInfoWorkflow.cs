/*
 * Shows one tutorial coach screen as a controller workflow. Init stores a callback that passes the
 * coach to the controller, and ControllerLoaded runs it once the controller exists, then applies
 * the last visibility asked for through SetVisible. A null or blocking coach is added to the
 * running workflows, uses the Coach screen type and sends CoachClosed when it exits. Other coaches
 * use the Tutorial screen type. The workflow exits on a CoachClosing tutorial event or on
 * BootstrapFinished.
 */
using System;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Presentation.Features.Bootstrap;
using Evmefen.Prilaza.Presentation.Features.TutorialInfo;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Tutorial;

namespace Evmefen.Prilaza.Application
{
    public class TutorialInfoWorkflow : ControllerWorkflow<TutorialInfoController>,
        IListenerEventPayload<TutorialClientEventPlayload>
    {
        private Action onControllerLoaded;
        /// <summary>
        /// Starts as true, so a coach shows on load unless SetVisible(false) ran earlier;
        /// SetVisible records the wish even before a controller exists.
        /// </summary>
        private bool targetVisibility = true;

        public override bool ChangePresentationStateBeneath
        {
            get { return false; }
        }


        public void DestroyCoach()
        {
            DeactivatePresentation();

            // Until the controller has loaded there is no scene to unload, so the workflow only
            // deactivates and exits.
            if (Controller != null)
            {
                Controller.UnloadScene();
            }

            Exit();
        }


        public void SetVisible(bool onOff)
        {
            targetVisibility = onOff;

            if (onOff)
            {
                ActivatePresentation();
            }
            else
            {
                DeactivatePresentation();
            }
        }


        /// <summary>
        /// Only pushes data into a controller that is already loaded; while Controller is null the
        /// new coach is dropped.
        /// </summary>
        public void UpdateController(TutorialCoach coach, bool autoShow)
        {
            if (Controller != null)
            {
                Controller.SilentUpdate(coach);
            }
        }


        public void Init(TutorialCoach coach)
        {
            // The lambda captures the coach but reads Controller only when it runs, which is after
            // loading.
            onControllerLoaded = () => { Controller.Init(coach); };
            // A null coach counts as blocking here.
            AddToAllRunningWorkflow = (coach == null || coach.IsBlocking);

            base.Init();
        }


        public bool IsHandled(TutorialClientEventPlayload eventPayload)
        {
            switch (eventPayload.EventType)
            {
                case TutorialEvents.CoachClosing:
                    Exit();
                    return true;
            }

            return false;
        }


        public override bool IsHandled(BootstrapEvents eventPayload)
        {
            switch (eventPayload)
            {
                case BootstrapEvents.BootstrapFinished:
                    Exit();
                    break;
            }

            // BootstrapFinished exits this workflow but still falls through, so the base class
            // decides the return value.
            return base.IsHandled(eventPayload);
        }


        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            if (onControllerLoaded != null)
            {
                onControllerLoaded();
            }

            if (AddToAllRunningWorkflow)
            {
                // Only coaches added to the running workflows report CoachClosed on exit;
                // TutorialWorkflow treats that client event as a possible section end.
                RegisterOnExit(() => { EventSystem.Notify(ClientEvent.CoachClosed); });
            }

            // Applies any SetVisible call made while the controller was still loading.
            SetVisible(targetVisibility);
        }


        protected override ScreenTyp GetScreenTyp()
        {
            // Follows the same rule as Init: a blocking or null coach gives Coach, otherwise
            // Tutorial.
            return AddToAllRunningWorkflow ? ScreenTyp.Coach : ScreenTyp.Tutorial;
        }
    }
}
