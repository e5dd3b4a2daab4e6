/*
 * Workflow for a controller hosted inside a container. It fetches its controller without pushing
 * it on the controller stack, locks and unlocks that controller on presentation events, and exits
 * when the presentation closes. An owner may attach one exit action, which OnContainerExit runs
 * and Init clears.
 */
namespace Evmefen.Framework.Application
{
	using System;
	using UnityEngine;

	using Evmefen.Framework.Platform;
	using Evmefen.Framework.Platform.EventSystem;
	using Evmefen.Framework.Presentation;
	using Evmefen.Shared.InversionOfControl;

	public abstract class ContainerSubWorkflow<TController> : ControllerBaseWorkflow<TController>, IContainerSubWorkflow, IListenerEventPayload<PresentationEvents> where TController : MonoBehaviour, IController
	{
		private Action containerExitAction;

		public override void Init()
		{
			base.Init();

			this.GetController(this.LoadController);
			this.containerExitAction = null;
		}

		public virtual void ExitSubWorkflow()
		{
			this.Exit();
		}

		/// <summary>
		/// Interacted locks the controller until ShowEnded unlocks it, and Closed exits the
		/// workflow; these three return true and any other event returns false.
		/// </summary>
		public virtual bool IsHandled(PresentationEvents eventPayload)
		{
			switch (eventPayload)
			{
				case PresentationEvents.Interacted:
					this.Controller.Lock();
					break;

				case PresentationEvents.Closed:
					this.Exit();
					break;

				case PresentationEvents.ShowEnded:
					this.Controller.Unlock();
					break;

				default:
					return false;
			}

			return true;
		}

		public void OnContainerExit()
		{
			if(this.containerExitAction != null)
			{
				this.containerExitAction();
			}
		}

		/// <summary>
		/// The controller exits before the base teardown removes this workflow from the running
		/// list and the event systems.
		/// </summary>
		public override void Exit()
		{
			if (this.Controller != null)
			{
				this.Controller.Exit(null);
			}

			this.IsInitialized = false;

			base.Exit();
		}

		protected override void GetController(Action<TController> callbackAction)
		{
			IoC.Get<ControllerProvider>().GetControllerWithoutPushOnStack(callbackAction);
		}

		protected void RegisterOnContainerExit(Action action)
		{
			this.containerExitAction = action;
		}

		protected void UnRegisterOnContainerExit()
		{
			this.containerExitAction = null;
		}
	}
}
