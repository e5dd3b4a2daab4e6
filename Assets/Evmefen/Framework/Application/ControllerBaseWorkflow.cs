/*
 * Workflow that owns one MonoBehaviour controller and a set of sub workflows. Init registers the
 * workflow, places the sub workflows returned by AddWorkflow in a SubWorkflowHandler and leaves
 * IsInitialized false. When a derived class passes LoadController to GetController, the loaded
 * controller is configured and locked, the sub workflows are set up and started, and
 * ControllerLoaded receives a readiness callback. Show runs only once that callback has fired and
 * the handler is ready, in either order. Lock, Unlock and the presentation methods also raise
 * tutorial scene events, and protected helpers walk the shared running list to unlock or toggle
 * the workflow beneath.
 */
namespace Evmefen.Framework.Application
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	using Evmefen.Prilaza.Domain.Entities.Tutorials;
	using Evmefen.Prilaza.Domain.Repositories;
	using Evmefen.Framework.Platform;
	using Evmefen.Framework.Platform.EventSystem;
	using Evmefen.Framework.Presentation;
	using Evmefen.Shared.Entities;
	using Evmefen.Shared.InversionOfControl;

	public abstract class ControllerBaseWorkflow<TController> : BaseWorkflow, IControllerWorkflow where TController : MonoBehaviour, IController
	{
		private SubWorkflowHandler<ISubWorkflow> handler;

		/// <summary>
		/// Set when ControllerLoaded reports back; WorkflowIsReady needs both this flag and the
		/// handler's readiness before it shows anything.
		/// </summary>
		protected bool isControllerReady;

		protected TController Controller
		{
			get;
			set;
		}

		protected ITutorial ActiveTutorial
		{
			get;
			set;
		}

		protected Action OnShowCallback
		{
			get;
			set;
		}

		protected List<ISubWorkflow> SubWorkflowList
		{
			get
			{
				return handler.SubworkflowList;
			}
		}

		/// <summary>
		/// Backing field for IsInitialized; LoadController writes it directly, so the flag becomes
		/// true only after the controller loads, not when Init returns.
		/// </summary>
		private bool isInitialized;

		public override bool IsInitialized
		{
			get
			{
				return this.isInitialized;
			}
			protected set
			{
				this.isInitialized = value;
			}
		}

		public bool IsUnlocked
		{
			get;
			private set;
		}

		public virtual bool ChangePresentationStateBeneath
		{
			get
			{
				return true;
			}
		}

		public override bool StopUnlockChain
		{
			get
			{
				return false;
			}
		}

		public bool OfflineMode
		{
			get;
			set;
		}

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="Evmefen.Framework.Application.ControllerBaseWorkflow{TController}"/> class.
		/// </summary>
		protected ControllerBaseWorkflow()
		{
			// The handler receives WorkflowIsReady as its callback, which gives Show a second
			// trigger besides ControllerIsInitialized.
			this.handler = new SubWorkflowHandler<ISubWorkflow>(this.WorkflowIsReady);
		}

		#endregion

		#region Methods

		public IController GetThisController()
		{
			return this.Controller;
		}

		/// <summary>
		/// Tutorial scene events are raised only for workflows that joined the running list.
		/// </summary>
		public virtual void Unlock()
		{
			this.IsUnlocked = true;

			if (this.Controller != null)
				this.Controller.Unlock();

			if (this.AddToAllRunningWorkflow)
				this.OnSceneEntered();
		}

		public virtual void Lock()
		{
			this.IsUnlocked = false;

			if (this.Controller != null)
				this.Controller.Lock();

			if (this.AddToAllRunningWorkflow)
				this.OnSceneLeft();
		}

		public virtual void DeactivatePresentation()
		{
			if (this.Controller != null)
				this.Controller.DeactivatePresentation();

			if (this.AddToAllRunningWorkflow)
				this.OnSceneLeft();
		}

		public virtual void ActivatePresentation()
		{
			if (this.Controller != null)
				this.Controller.ActivatePresentation();
		}

		public override void Init()
		{
			base.Init();

			List<ISubWorkflow> workflows = this.AddWorkflow();

			foreach (var item in workflows)
			{
				this.handler.AddWorkflow(item);
			}

			// Replaces the true that base.Init set; the flag stays false until LoadController
			// runs.
			this.IsInitialized = false;
		}

		public override void Exit()
		{
			base.Exit();
		}

		/// <summary>
		/// Toggles the presentation of the controller workflow just beneath the topmost one. It
		/// does nothing when fewer than two workflows are running or when the topmost controller
		/// workflow opts out through ChangePresentationStateBeneath. The list is already filtered
		/// to controller workflows, so the loop looks only at the entry directly beneath: that
		/// entry is toggled if it implements IPresentationActivatable, and otherwise the loop
		/// stops. Example: running [A, B, C] with B not a controller workflow gives [A, C], C is
		/// the top, and A is toggled.
		/// </summary>
		protected void ChangePresentationActiveStateBeneath(bool activate)
		{
			if (AllRunningWorkflows.Count < 2)
				return;

			var controllers = AllRunningWorkflows.Where(x => x is IControllerWorkflow).ToList();

			var result = controllers [controllers.Count - 1] as IControllerWorkflow;

			if (result == null || !result.ChangePresentationStateBeneath)
				return;

			for (int i = controllers.Count - 2; i >= 0; i--)
			{
				var presentation = controllers[i] as IPresentationActivatable;

				if (presentation != null)
				{
					if (activate)
					{
						presentation.ActivatePresentation();
					}
					else
					{
						presentation.DeactivatePresentation();
					}

					break;
				}
				else if (controllers[i] is IControllerWorkflow)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Gets the controller.
		/// </summary>
		/// <param name="callbackAction">Callback action.</param>
		protected virtual void GetController(Action<TController> callbackAction)
		{
			IoC.Get<ControllerProvider>().GetController(callbackAction, this.OfflineMode);
		}

		/// <summary>
		/// Controllers the loaded.
		/// </summary>
		/// <param name="isFinishedCallback">Is finished callback.</param>
		protected virtual void ControllerLoaded(Action isFinishedCallback)
		{
			if (isFinishedCallback != null)
				isFinishedCallback();
		}

		protected void LoadController(TController loadedController)
		{
			this.Controller = loadedController;
			// The sorting order equals the running count, which already includes this workflow if
			// Init added it, so later workflows get higher values; the third running workflow gets
			// 3.
			this.Controller.RegisterScreenTyp(this.GetScreenTyp());
			this.Controller.RegisterGuid(this.WorkflowId);
			this.Controller.SetSortingOrder(AllRunningWorkflows.Count);
			// The controller stays locked until something calls Unlock.
			this.Controller.Lock();

			this.SetupSubWorkflowData(this.handler.SubworkflowList);
			this.handler.InitWorkflows();

			// ControllerIsInitialized marks the controller ready and shows it if the sub workflows
			// are ready too; an override of ControllerLoaded can delay this by invoking the
			// callback later.
			this.ControllerLoaded(this.ControllerIsInitialized);

			this.isInitialized = true;

			IoC.Get<IEventSystem>().Notify(PresentationEvents.Initialized);
		}

		/// <summary>
		/// Unlocks the next workflow.
		/// </summary>
		protected void UnlockNextWorkflow()
		{
			// Walks the running workflows newest first and unlocks the first controller workflow
			// that is not a container sub workflow. The walk ends without unlocking at a workflow
			// whose StopUnlockChain is true, which is the BaseWorkflow default, or at a candidate
			// whose controller has not loaded. This workflow is itself a candidate while it is
			// still in the list.
			foreach (var workflow in BaseWorkflow.AllRunningWorkflows.Reverse())
			{
				if(workflow.StopUnlockChain)
				{
					return;
				}

				if (!(workflow is IControllerWorkflow))
					continue;

				var controllerWorkflow = workflow as IControllerWorkflow;

				if(controllerWorkflow is IContainerSubWorkflow)
				{
					continue;
				}

				if (controllerWorkflow.GetThisController() == null)
				{
					return;
				}

				controllerWorkflow.Unlock();
				return;
			}			
		}

		protected virtual ScreenTyp GetScreenTyp()
		{
			return ScreenTyp.None;
		}

		protected virtual void OnSceneEntered()
		{
			// A true result from the PreScene notification suppresses the SceneEntered event.
			if(this.OnPreScene())
			{
				return;
			}

			var screenTyp = this.GetScreenTyp();
			var tutorialRepositoryEvent = TutorialRepositoryEvent.SceneEntered;
			var tutorialRepositoryEventPayload = new TutorialRepositoryEventPayload(tutorialRepositoryEvent, screenTyp);

			IoC.Get<ISceneEventSystem>().Notify(tutorialRepositoryEventPayload);
		}

		protected virtual void OnSceneLeft()
		{
			var screenTyp = this.GetScreenTyp();
			var tutorialRepositoryEvent = TutorialRepositoryEvent.SceneLeft;
			var tutorialRepositoryEventPayload = new TutorialRepositoryEventPayload(tutorialRepositoryEvent, screenTyp);

			IoC.Get<ISceneEventSystem>().Notify(tutorialRepositoryEventPayload);
		}

		/// <summary>
		/// Workflows is ready.
		/// </summary>
		protected virtual void WorkflowIsReady()
		{
			// Called from both readiness paths, so it must check both flags; Show runs on
			// whichever call finds both set.
			if (this.isControllerReady && this.handler.IsReady)
			{
				this.Show();
			}
		}

		/// <summary>
		/// If Show callback is set, call it, then show controller.
		/// </summary>
		protected virtual void Show()
		{
			// OnShowCallback runs before the controller is shown.
			if (this.OnShowCallback != null)
				this.OnShowCallback();
			
			this.Controller.Show();
		}

		/// <summary>
		/// Subclasses should add additional sub workflows here
		/// </summary>
		/// <returns>The workflow.</returns>
		protected virtual List<ISubWorkflow> AddWorkflow()
		{
			return new List<ISubWorkflow>();
		}

		/// <summary>
		/// Setups the sub work flow data.
		/// </summary>
		/// <param name="subworkflows">Subworkflows.</param>
		protected virtual void SetupSubWorkflowData(List<ISubWorkflow> subworkflows)
		{
		}

		/// <summary>
		/// Exits the sub workflows.
		/// </summary>
		protected void ExitSubWorkflows()
		{
			this.handler.ExitWorkflows();
		}

		protected void UpdateSubWorkflows()
		{
			foreach (var subworkflow in this.SubWorkflowList)
			{
				subworkflow.Update();
			}
		}

		/// <summary>
		/// Controllers is initialized.
		/// </summary>
		private void ControllerIsInitialized()
		{
			this.isControllerReady = true;
			this.WorkflowIsReady();
		}

		private bool OnPreScene()
		{
			var screenTyp = this.GetScreenTyp();
			var tutorialRepositoryEvent = TutorialRepositoryEvent.PreScene;
			var tutorialRepositoryEventPayload = new TutorialRepositoryEventPayload(tutorialRepositoryEvent, screenTyp);

			return IoC.Get<ISceneEventSystem>().Notify(tutorialRepositoryEventPayload);
		}

		#endregion
	}
}
