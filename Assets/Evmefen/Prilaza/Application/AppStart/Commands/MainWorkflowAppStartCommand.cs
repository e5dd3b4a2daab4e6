/*
 * Once the asset bundle, server info, login and in-app purchase commands have finished, this
 * startup step initializes the game's feature workflows. It reports done only when the main
 * workflow's controller has loaded.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using System.Collections;
using UnityEngine;

namespace Evmefen.Prilaza.Application.AppStart.Commands
{
    public class MainWorkflowAppStartCommand : AppStartCommand
	{
		public const string Name = "MainWorkflowCommand";
		
		public MainWorkflowAppStartCommand() : base(Name, false)
		{
			BucketCount = 2;
		}
		
		public override IEnumerator Execute()
		{
			yield return WaitForDependencies("AssetBundleCommand", "ServerInfoCommand", "LoginCommand", "InitializeInAppPurchaseStartCommand");

			startTime = Time.time;
			
            // Hooked up before MainWorkflow.Init so the callback is in place when the controller
            // finishes loading; this callback is the only place IsDone is set.
            IoC.Get<MainWorkflow>().ControllerLoadedAction = () =>
                {
                    IsDone = true;
                };

            IoC.Get<GeburtstagWorkflow>().Init();

			var repo = IoC.Get<ITutorialRepository>();
			if(repo.HasUnfinishedTutorials())
			{
				IoC.Get<IEventSystem>().SentToPublischSubscribe = true;
	            IoC.Get<TutorialWorkflow>().Init();
			}
			
			IoC.Get<AchievementWorkflow>().Init();
			IoC.Get<BitteWartenWorkflow>().Init();
			IoC.Get<FussballspielerWorkflow>().Init();
			IoC.Get<PushNotificationsWorkflow>().Init();
			IoC.Get<DatapackageVersionCheckerWorkflow>().Init();
			
			IoC.Get<MainWorkflow>().Init();

			yield return WaitForIsDone();
		}
	}
}
