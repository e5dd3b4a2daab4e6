namespace Evmefen.Prilaza.Presentation
{
	using Evmefen.Prilaza.Application;
	using Evmefen.Prilaza.Platform.IoCRegistrations;
	using Evmefen.Prilaza.Platform.Logging;
	using Evmefen.Shared.Command;
	using Evmefen.Shared.InversionOfControl;
	using UnityEngine;

	/// <summary>
	/// The game's first object: it lives through every scene, registers the game's services, starts the bootstrap
	/// workflow and runs the coroutines of the game's services.
	/// </summary>
	public class Bootstrap : SingletonMonoBehaviour<Bootstrap>
	{
		private BootstrapWorkflow bootstrapWorkflow;

		private void Awake()
		{
			// Services are registered before the first IoC.Get. The tracking logger is resolved
			// only after the Android registrations.
			instance = this;
			DontDestroyOnLoad(this.gameObject);

			Evmefen.Shared.Bootstrap.Initialize();
			new IoCRegistrationAndroid().Register();
			IoC.Get<ITrackingLogger>().Init();
		}

		private void Start()
		{
			this.bootstrapWorkflow = new BootstrapWorkflow();
			this.bootstrapWorkflow.Init();
		}

		private void Update()
		{
			// Frame time is passed as whole milliseconds, truncated: 0.0167 s gives 16.
			IoC.Get<ICommandPipeline>().Process((int)(Time.deltaTime * 1000));
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			if (pauseStatus)
			{
				this.bootstrapWorkflow.OnPause();
			}
			else
			{
				this.bootstrapWorkflow.OnResume();
			}
		}
	}
}
