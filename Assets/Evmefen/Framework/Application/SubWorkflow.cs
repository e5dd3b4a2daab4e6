/*
 * Manages a child workflow that finds its controller under a parent workflow and reports when it
 * is ready. Init looks up the controller through the ControllerProvider. ControllerFound wires the
 * controller's content-loaded callback, pushes data and initializes it. When the content has
 * loaded and any nested sub-workflows are ready, IsReady is set and IsReadyCallback fires.
 * SubWorkflowHandler collects child workflows, initializes and exits them together, and calls its
 * own callback once all of them are ready.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Framework.Application
{
	public abstract class SubWorkflow<TController> : BaseWorkflow, ISubWorkflow
		where TController : MonoBehaviour, ISubController
	{
		protected Guid parentWorkflowId;
		public Action IsReadyCallback { get; set; }
		public TController Controller;
		public bool IsReady { get; private set; }

		protected SubWorkflow(Guid parentWorkflowId)
		{
			this.parentWorkflowId = parentWorkflowId;
			// The handler's all-ready callback is OnWorkflowReady, so nested sub-workflows
			// becoming ready can also complete this workflow.
			Handler = new SubWorkflowHandler<ISubWorkflow>(OnWorkflowReady);
		}

		public override bool StopUnlockChain
		{
			get { return false; }
		}

		protected SubWorkflowHandler<ISubWorkflow> Handler { get; private set; }

		public override void Init()
		{
			base.Init();
			FindController();
		}

		public virtual void ControllerLoaded()
		{
			// With no nested sub-workflows the handler counts as ready, so the workflow is ready
			// as soon as its controller content has loaded.
			if (Handler.IsReady)
			{
				OnWorkflowReady();
			}
		}

		public virtual void Update()
		{
			SetupData();
			Controller.UpdateView();
		}

		public override void Exit()
		{
			base.Exit();
			Controller.Exit();
		}

		protected virtual void FindController()
		{
			IoC.Get<ControllerProvider>().
				FindSubController<TController>(ControllerFound, parentWorkflowId);
		}

		protected void ControllerFound(TController foundController)
		{
			Controller = foundController;
			// The controller calls ControllerLoaded when its content is loaded, which drives the
			// ready check.
			Controller.ContentLoadedCallback = ControllerLoaded;
			SetupData();
			Controller.Init();
		}

		private void OnWorkflowReady()
		{
			IsReady = true;
			// IsReadyCallback must already be assigned, which SubWorkflowHandler.AddWorkflow does.
			IsReadyCallback();
		}

		protected abstract void SetupData();
	}

	public class SubWorkflowHandler<TWorkflow> where TWorkflow : ISubWorkflow
	{
		private readonly Action  subworkflowIsReady;
		public SubWorkflowHandler(Action subworkflowIsReady)
		{
			SubworkflowList = new List<TWorkflow>();
			this.subworkflowIsReady = subworkflowIsReady;
		}

		public bool IsReady
		{
			get
			{
				// An empty list counts as ready; otherwise each child must report IsReady.
				return HasWorkflows == false || SubworkflowList.All(w => w.IsReady);
			}
		}

		public bool HasWorkflows
		{
			get { return SubworkflowList.Any(); }
		}

		public int WorkflowCount
		{
			get { return SubworkflowList.Count; }
		}

		public List<TWorkflow> SubworkflowList { get; private set; }

		public void AddWorkflow(TWorkflow workflow)
		{
			// Duplicates are ignored, so a workflow is registered and has its callback set only
			// once.
			if (!SubworkflowList.Contains(workflow))
			{
				workflow.IsReadyCallback = SubReady;
				SubworkflowList.Add(workflow);
			}
		}

		public void InitWorkflows()
		{
			foreach (var workflow in SubworkflowList)
			{
				workflow.Init();
			}
		}

		public void ExitWorkflows()
		{
			foreach (var workflow in SubworkflowList)
			{
				workflow.Exit();
			}
		}

		private void SubReady()
		{
			// Each child that becomes ready triggers this check, and the handler callback fires
			// once the last of them is ready.
			if (SubworkflowList.All(w => w.IsReady))
			{
				subworkflowIsReady();
			}
		}
	}
}
