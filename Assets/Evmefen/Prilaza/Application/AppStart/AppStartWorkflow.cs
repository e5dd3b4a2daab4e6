/*
 * Drives the loading screen at app start by running a fixed set of startup commands side by side
 * and reporting their progress. StartLoading fills the shared static Commands list and starts
 * StartBackgroundWorker, which launches each command's Execute as its own coroutine. Each command
 * waits by name for the commands it depends on through WaitForDependencies, and marks itself
 * finished by setting IsDone. The worker polls all commands once per frame to update the loading
 * bar; once every command reports done, it sends a timing event and exits the workflow. Static
 * helpers show the update and maintenance popups.
 */
namespace Evmefen.Prilaza.Application.AppStart
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using Evmefen.Prilaza.Application.AppStart;
	using Evmefen.Prilaza.Application.AppStart.Commands;
	using Evmefen.Prilaza.Domain.Repositories.Contracts;
	using Evmefen.Prilaza.Platform;
	using Evmefen.Prilaza.Platform.Loca;
	using Evmefen.Prilaza.Platform.Logging;
	using Evmefen.Prilaza.Platform.Logging.Events;
	using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
	using Evmefen.Prilaza.Presentation;
	using Evmefen.Prilaza.Presentation.AvatarSystem;
	using Evmefen.Prilaza.Presentation.Features.Bootstrap;
	using Evmefen.Prilaza.Presentation.Features.LoadScreen;
	using Evmefen.Prilaza.Presentation.Generic.PromptPopup;
	using Evmefen.Framework.Application;
	using Evmefen.Framework.Platform;
	using Evmefen.Framework.Platform.EventSystem;
	using Evmefen.Framework.Platform.Payment;
	using Evmefen.Framework.Platform.SocialMedia;
	using Evmefen.Shared.Entities;
	using Evmefen.Shared.Enums;
	using Evmefen.Shared.InversionOfControl;
	using Evmefen.Shared.PublishSubscribe;
	using Evmefen.Shared.RestEntity;
	using UnityEngine;
	public abstract class AppStartCommand : IListener
	{
		#region constructors

		protected AppStartCommand(string name, bool isAssetbundleCommand = false)
		{
			this.Name = name;
			this.IsAssetbundleCommand = isAssetbundleCommand;
			this.FinishedPercentage = 0;
			IoC.Get<IEventSystem>().Register(this);
		}

		public bool AutoDeregister
		{
			get
			{
				return true;
			}
		}

		#endregion constructors

		#region public properties

		public string Name { get; set; }

		public bool IsAssetbundleCommand { get; set; }

		public int BucketCount { get; set; }

		#endregion public properties

		#region private members

		private decimal finishedPercentage;
		protected float startTime;

		#endregion private members
		/// <summary>
		/// Clamped to the range 0 to 100: for example, 120 is stored as 100 and -5 as 0, so any
		/// value at or above 100 makes IsDone read true.
		/// </summary>
		public decimal FinishedPercentage
		{
			get
			{
				return this.finishedPercentage;
			}

			set
			{
				this.finishedPercentage = value;
				if (this.finishedPercentage < 0)
				{
					this.finishedPercentage = 0;
				}

				if (this.finishedPercentage > 100)
				{
					this.finishedPercentage = 100;
				}
			}
		}

		/// <summary>
		/// Seconds from startTime to completion, written when IsDone is set to true. It stays -1
		/// for a command that never finishes, and it is the per-command value sent in the timing
		/// event.
		/// </summary>
		public float LoadingScreenTime = -1;

		/// <summary>
		/// Gibt true wenn der Command fertig ist false wenn noch nicht
		/// </summary>
		public bool IsDone
		{
			get
			{
				// Done means exactly 100, so a command at 99.5 is still running.
				return this.FinishedPercentage == 100;
			}

			set
			{
				// Setting false does nothing. Setting true records the elapsed time, forces 100
				// percent and removes only this listener from the event system.
				if (value)
				{
					this.LoadingScreenTime = Time.time - this.startTime;
					this.FinishedPercentage = 100;
					IoC.Get<IEventSystem>().DeregisterOnlyMyself(this);
				}
			}
		}

		/// <summary>
		/// The default ends at once without setting IsDone. Overrides must set IsDone, or the loop
		/// in StartBackgroundWorker keeps waiting on this command.
		/// </summary>
		public virtual IEnumerator Execute()
		{
			yield break;
		}

		/// <summary>
		/// Waits until the current command is finished
		/// </summary>
		/// <returns>The wait for isdone.</returns>
		protected IEnumerator WaitForIsDone()
		{
			while (this.IsDone == false)
			{
				yield return new WaitForEndOfFrame();
			}
		}

		/// <summary>
		/// Waits until all commands with the given dependant names are done
		/// </summary>
		/// <returns>Helper</returns>
		/// <param name="dependencyNames">Dependency names.</param>
		protected IEnumerator WaitForDependencies(params string[] dependencyNames)
		{
			// Matches against the Name of commands in the shared list, so a name with no matching
			// command adds nothing to wait for.
			List<AppStartCommand> dependencies = AppStartWorkflow.Commands.Where(x => dependencyNames.Contains(x.Name)).ToList();

			while (dependencies.Any(x => x.IsDone == false))
			{
				yield return new WaitForEndOfFrame();
			}
		}
	}
	public class AppStartWorkflow : ControllerWorkflow<LoadScreenController>, IListenerEventPayload<LoadScreenEvents>
	{
		#region constructors
		#endregion constructors

		#region public properties

		/// <summary>
		/// Shared by the workflow and every command's dependency wait; StartLoading clears and
		/// refills it on each load.
		/// </summary>
		public static List<AppStartCommand> Commands = new List<AppStartCommand>();
		public static void ShowPromptPopupForUpdate()
		{
			PromptPopupModel<LoadScreenEvents> popupModel = new PromptPopupModel<LoadScreenEvents>(IoC.Get<ILoca>().Get("_INTERFACE_TITLE_UPDATE_NOTWENDIG_"), IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_UPDATE_NOTWENDIG_"), PromptPopupType.Ok, LoadScreenEvents.OpenStore, false);
			PromptPopupWorkflow<LoadScreenEvents> popupWorkflow = new PromptPopupWorkflow<LoadScreenEvents>();
			popupWorkflow.Model = popupModel;
			popupWorkflow.Init();
		}

		public static void ShowPromptPopupForMaintenance(MaintenanceStatus status)
		{
			string maintenaceInfoText = IoC.Get<ILoca>().Get("_INTERFACE_UI_MAINTENANCE_POPUP_TEXT_");
			// The developer text is appended on a new line only when it is non-empty and not the
			// literal word string.
			if (string.IsNullOrEmpty(status.DeveloperMaintenanceText) == false && status.DeveloperMaintenanceText != "string")
			{
				maintenaceInfoText = maintenaceInfoText + "\n" + status.DeveloperMaintenanceText;
			}

			// The model carries only the header. The body text goes through
			// MaintenanceSubworkflow, tied to the popup by its WorkflowId, and confirming raises
			// RebootRequired.
			PromptPopupModel<BootstrapEvents> popupModel = new PromptPopupModel<BootstrapEvents>(IoC.Get<ILoca>().Get("_INTERFACE_UI_MAINTENANCE_POPUP_HEADER_"), string.Empty, PromptPopupType.Ok, BootstrapEvents.RebootRequired, false);
			PromptPopupWorkflow<BootstrapEvents> popupWorkFlow = new PromptPopupWorkflow<BootstrapEvents>();
			popupWorkFlow.CustomWorkflow = new MaintenanceSubworkflow(popupWorkFlow.WorkflowId, maintenaceInfoText);
			popupWorkFlow.Model = popupModel;
			popupWorkFlow.Init();
		}

		#endregion public properties

		#region public methods

		/// <summary>
		/// Confirming the update popup raises OpenStore. Handling it opens the store URL and then
		/// shows the same popup again, so the popup reappears after every confirmation.
		/// </summary>
		public bool IsHandled(LoadScreenEvents eventPayload)
		{
			if (eventPayload != LoadScreenEvents.OpenStore)
			{
				return false;
			}

			string storeurl = IoC.Get<IStoreUrlRepository>().Get();
			IoC.Get<IApp>().OpenUrl(storeurl);
			ShowPromptPopupForUpdate();

			return true;
		}

		public override void Init()
		{
			this.OnlyRemoveMyself = true;
			this.OfflineMode = true;
			base.Init();
		}

		public IEnumerator StartBackgroundWorker()
		{
			float startTime = Time.time;

			foreach (AppStartCommand command in Commands)
			{
				// All commands run concurrently on the Bootstrap object. List order does not
				// sequence them; only their own dependency waits do.
				SingletonMonoBehaviour<Bootstrap>.Instance.StartCoroutine(command.Execute());
			}

			this.Controller.StartShineAnimation();

			bool hintSet = false;
			IDataPackageRepository dpRepo = IoC.Get<IDataPackageRepository>();
			while (Commands.Any(x => x.IsDone == false))
			{
				this.Controller.UpdateLoadingBar(Commands);

				// Hints are set once, on the first frame in which the data package cache is
				// available.
				if (hintSet == false && dpRepo.GetCache() != null)
				{
					BitteWartenConfiguration hints = dpRepo.GetBitteWartenConfiguration();
					this.Controller.SetHint(hints.Hints);
					hintSet = true;
				}

				yield return new WaitForEndOfFrame();
			}

			Dictionary<AppStartCommand, float> timesDic = new Dictionary<AppStartCommand, float>();
			foreach (var command in Commands)
			{
				timesDic.Add(command, command.LoadingScreenTime);
			}

			this.Controller.UpdateLoadingBar(Commands);

			this.Controller.StopShineAnimation();
			// The command is found by its flag and then cast. The result is null if no command is
			// flagged or the flagged one is another type; wasAssetsLoaded is then false, as it
			// also is when every bundle was already cached.
			AssetBundleAppStartCommand assetbundleCommand = Commands.FirstOrDefault(x => x.IsAssetbundleCommand) as AssetBundleAppStartCommand;

			bool wasAssetsLoaded = assetbundleCommand != null && assetbundleCommand.TotalBundleCountToDownload > 0;

			IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.LoginProcessLoadingFinished, new TimeTrackingProperties(Time.time - startTime, wasAssetsLoaded, timesDic).Init()));

			// The first-start flag is cleared right after registration is tracked, so the tracking
			// happens on a single start.
			if (IoC.Get<IPritatorPlayerPrefs>().IsFirstStart())
			{
				IoC.Get<IAppsFlyer>().TrackRegisterComplete();
				IoC.Get<IPritatorPlayerPrefs>().SetFirstStart(false);
			}

			this.Exit();
			yield break;
		}

		#endregion public methods

		#region protected methods

		protected override void ControllerLoaded(System.Action isFinishedCallback)
		{
			// Order: the controller is initialised first, then the base handling runs, then
			// StartLoading, which uses the controller to reset the loading bar.
			this.Controller.Init();
			base.ControllerLoaded(isFinishedCallback);
			this.StartLoading();
			IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.LoginProcessLoadingBar));
		}

		protected override ScreenTyp GetScreenTyp()
		{
			return ScreenTyp.Loading;
		}

		#endregion protected methods

		#region private methods

		private void StartLoading()
		{
			this.Controller.ResetLoadingbar();

			// Clearing drops commands from a previous run. Each new command registers itself with
			// the event system in its constructor.
			Commands.Clear();

			Commands.Add(new InitializeFacebookAppStartCommand());
			Commands.Add(new InitializeSocialAppStartCommand());
			Commands.Add(new ServerInfoAppStartCommand());
			Commands.Add(new AssetBundleAppStartCommand());
			Commands.Add(new LoginAppStartCommand());
			Commands.Add(new InAppPurchaseStartCommand());
			Commands.Add(new KickerGenerierungAppStartCommand());
			Commands.Add(new MainWorkflowAppStartCommand());
			Commands.Add(new ShaderSetupStartCommand());

			SingletonMonoBehaviour<Bootstrap>.Instance.StartCoroutine(this.StartBackgroundWorker());
		}

		#endregion private methods

	}

	/// <summary>
	/// Assetbundle progress info.
	/// </summary>
	public class AssetbundleProgressInfo
	{
		public Dictionary<string, float> Progresses { get; set; }
	}
}
