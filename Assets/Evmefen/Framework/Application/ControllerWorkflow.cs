/*
 * Runs the lifecycle of a workflow that owns a scene controller and reacts to presentation and
 * bootstrap events. Init locks the other running controller workflows, then fetches the
 * controller. Presentation events lock the workflow, exit it, or hide the views beneath it and
 * unlock it. Exit closes sub-workflows and shows the views beneath again. It then asks the
 * controller to hide, and OnHideEnded unloads the scene, runs the registered exit action and may
 * unlock the next workflow.
 */
using System;
using System.Linq;
using Evmefen.Prilaza.Presentation.Features.Bootstrap;
using Evmefen.Framework.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Sound;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Framework.Application
{
    public abstract class ControllerWorkflow<TController> : ControllerBaseWorkflow<TController>, IControllerWorkflow,
        IListenerEventPayload<PresentationEvents> where TController : MonoBehaviour, IController
    {
        /// <summary>
        /// Set only while a reboot request is being handled; it keeps OnHideEnded from unlocking
        /// the next workflow during that teardown.
        /// </summary>
        protected bool isRebootprocess;

        /// <summary>
        /// Holds at most one exit action: each RegisterOnExit call replaces the previous one, and
        /// Init clears it.
        /// </summary>
        private Action exitAction;

        protected ControllerWorkflow()
        {
        }

        public override void Init()
        {
            // Both fields are reset because the same instance can be initialized again after Exit.
            exitAction = null;
            isRebootprocess = false;
            if (AddToAllRunningWorkflow)
            {
                // Every other running controller workflow is locked so only the newly started one
                // takes input until its show ends.
                foreach (var controllerWorkflow in BaseWorkflow.AllRunningWorkflows.OfType<IControllerWorkflow>())
                {
                    controllerWorkflow.Lock();
                }
            }

            base.Init();
            GetController(LoadController);
        }

        public virtual bool IsHandled(PresentationEvents eventPayload)
        {
            switch (eventPayload)
            {
                case PresentationEvents.Interacted:
                    Lock();
                    return true;
                case PresentationEvents.Closed:
                    Exit();
                    return true;
                case PresentationEvents.ShowEnded:
                    // Once the show has finished, the presentations of workflows beneath are
                    // deactivated; Exit reactivates them with true.
                    if (AddToAllRunningWorkflow)
                    {
                        ChangePresentationActiveStateBeneath(false);
                    }
                    Unlock();
                    return true;
                default:
                    return false;
            }
        }

        public override bool IsHandled(BootstrapEvents eventPayload)
        {
            // Marks the app busy for the whole reboot teardown, and the finally block clears it
            // even if Exit throws. It returns false for every event, so it never reports one as
            // handled.
            if (eventPayload == BootstrapEvents.RebootRequired)
            {
                try
                {
                    Debug.Log("RebootRequired");
                    IoC.Get<IBusyNotifier>().SetToBusy(this);
                    isRebootprocess = true;
                    if (Controller != null)
                    {
                        // PreventTransition is set before Exit so that the controller's hide runs
                        // with it already set.
                        Controller.PreventTransition = true;
                    }
                    Exit();
                    IoC.Get<IEventSystem>().Notify(BootstrapEvents.RebootRequiredProcessed);
                }
                finally
                {
                    IoC.Get<IBusyNotifier>().SetToDone(this);
                }
            }
            return false;
        }

        public override void Exit()
        {
            ExitSubWorkflows();
            if (AddToAllRunningWorkflow)
            {
                ChangePresentationActiveStateBeneath(true);
            }
            Debug.Log("Exit this:  " + GetType().Name);
            base.Exit();
            if (Controller != null)
            {
                // Hiding is asynchronous; scene unloading and the exit action wait for
                // OnHideEnded.
                Controller.Exit(OnHideEnded);
            }
            // Cleared after teardown so that a later Init starts from an uninitialized state.
            IsInitialized = false;
        }

        protected void RegisterOnExit(Action action)
        {
            exitAction = action;
        }

        protected void UnRegisterOnExit()
        {
            exitAction = null;
        }


        protected virtual void OnHideEnded()
        {
            Controller.UnloadScene();
            OnExit();
            // All three conditions must hold; for example, a reboot exit or a workflow not tracked
            // among running workflows never unlocks the next one.
            if (ExecuteUnlockNextWorkflow && !isRebootprocess && AddToAllRunningWorkflow)
            {
                UnlockNextWorkflow();
            }
        }

        private void OnExit()
        {
            if (exitAction != null)
            {
                exitAction.Invoke();
            }
        }
    }
}
