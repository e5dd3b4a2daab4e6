/*
 * Base class for workflows. Init adds the instance to a shared static list of running workflows,
 * unless AddToAllRunningWorkflow is off, and registers it with the scene and application event
 * systems; Exit reverses both through Uninitialize. While registered, it exits itself on a
 * RebootRequired bootstrap event and then reports RebootRequiredProcessed. Services are looked up
 * from IoC on every access instead of being stored. Subclasses adjust teardown and registration
 * through the protected flags that the constructor sets.
 */
namespace Evmefen.Framework.Application
{
	using System;
	using System.Collections.Generic;

	using Evmefen.Prilaza.Presentation.Features.Bootstrap;
	using Evmefen.Framework.Platform;
	using Evmefen.Framework.Platform.EventSystem;
	using Evmefen.Shared.InversionOfControl;
	using Evmefen.Shared.Rest.Filter;
	using Evmefen.Shared.Services;

	public abstract class BaseWorkflow : IListener, IListenerEventPayload<BootstrapEvents>, IBaseWorkflow
	{
		/// <summary>
		/// Shared by every workflow instance in Init order, so the last entry is the one most
		/// recently initialized; ControllerBaseWorkflow reads this order and count for sorting and
		/// unlocking.
		/// </summary>
		protected static readonly IList<BaseWorkflow> AllRunningWorkflows = new List<BaseWorkflow>();

		public virtual bool AutoDeregister
		{
			get
			{
				return true;
			}
		}

		public Guid WorkflowId
		{
			get;
			private set;
		}

		public virtual bool IsInitialized
		{
			get;
			protected set;
		}

		public IEventSystem EventSystem
		{
			get
			{
				return IoC.Get<IEventSystem>();
			}
		}

		public IFailOverFilter FailOverFilter
		{
			get
			{
				return IoC.Get<IFailOverFilter>();
			}
		}

		public IDataProxy DataProxy
		{
			get
			{
				return IoC.Get<IDataProxy>();
			}
		}

		/// <summary>
		/// True by default, so a plain workflow halts the newest-first unlock walk in
		/// ControllerBaseWorkflow.UnlockNextWorkflow; controller workflows override it to false.
		/// </summary>
		public virtual bool StopUnlockChain
		{
			get
			{
				return true;
			}
		}

		protected bool OnlyRemoveMyself
		{
			get;
			set;
		}

		protected bool ExecuteUnlockNextWorkflow
		{
			get;
			set;
		}
		protected bool AddToAllRunningWorkflow
		{
			get;
			set;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Evmefen.Framework.Application.BaseWorkflow" /> class.
		/// </summary>
		public BaseWorkflow()
		{
			this.OnlyRemoveMyself = false;
			this.AddToAllRunningWorkflow = true;
			this.ExecuteUnlockNextWorkflow = true;
			this.WorkflowId = Guid.NewGuid();
		}

		/// <summary>
		/// Returns false in every case, even after a reboot request has been processed.
		/// </summary>
		public virtual bool IsHandled(BootstrapEvents eventPayload)
		{
			if (eventPayload == BootstrapEvents.RebootRequired)
			{
				// The finally block clears the busy state even if Exit or the notification throws.
				try
				{
					IoC.Get<IBusyNotifier>().SetToBusy(this);

					this.Exit();

					IoC.Get<IEventSystem>().Notify(BootstrapEvents.RebootRequiredProcessed);
				}
				finally
				{
					IoC.Get<IBusyNotifier>().SetToDone(this);
				}
			}

			return false;
		}

		/// <summary>
		/// Init this instance.
		/// </summary>
		public virtual void Init()
		{
			if (this.AddToAllRunningWorkflow)
			{
				AllRunningWorkflows.Add(this);
			}

			IoC.Get<ISceneEventSystem>().Register(this);
			IoC.Get<IEventSystem>().Register(this);

			this.IsInitialized = true;
		}

		/// <summary>
		/// Exit this instance.
		/// </summary>
		public virtual void Exit()
		{
			this.Uninitialize();
		}

		/// <summary>
		/// Deregisters SceneEventSystem and EventSystem.
		/// </summary>
		protected void Uninitialize()
		{
			// A workflow that was never added, because AddToAllRunningWorkflow was false, leaves
			// the list unchanged.
			AllRunningWorkflows.Remove(this);
			IoC.Get<ISceneEventSystem>().DeregisterOnlyMyself(this);

			// OnlyRemoveMyself chooses DeregisterOnlyMyself over Deregister on the application
			// event system; the scene event system uses DeregisterOnlyMyself either way.
			if (this.OnlyRemoveMyself)
			{
				IoC.Get<IEventSystem>().DeregisterOnlyMyself(this);
			}
			else
			{
				IoC.Get<IEventSystem>().Deregister(this);
			}

			this.IsInitialized = false;
		}
	}
}
