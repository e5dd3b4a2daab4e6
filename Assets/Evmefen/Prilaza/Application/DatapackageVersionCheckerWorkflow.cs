/*
 * Polls the server's data package version on a repeating countdown of 60 and compares it with the
 * locally cached package. When the two versions differ, it stops polling and opens an OK-only
 * prompt popup whose confirmation raises BootstrapEvents.RebootRequired.
 */
using System;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Features.Bootstrap;
using Evmefen.Prilaza.Presentation.Generic.PromptPopup;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Application
{
	public class DatapackageVersionCheckerWorkflow : BaseWorkflow
	{
		private readonly ICountdownCallback countdownCallback = new CountdownCallback();

		public override void Init()
		{
			base.Init();
			
			// Any countdown still running from an earlier Init is cancelled before the repeating
			// one is started.
			countdownCallback.Cancel();
			countdownCallback.StartAndRepeat(60, CallbackWhenFinished);
		}

		public override void Exit()
		{
			base.Exit();
			
			countdownCallback.Cancel();
		}

		private void CallbackWhenFinished(TimeSpan timeSpan)
		{
			var datapackageRepo = IoC.Get<IDataPackageRepository>();
			// The version arrives asynchronously; the comparison happens in
			// CallbackDatapackageReceived.
			datapackageRepo.GetDatapackageVersion(CallbackDatapackageReceived);
		}

		private void CallbackDatapackageReceived(Shared.Entities.EvmefenVersion evmefenVersion)
		{
			var cachedDatapackage = IoC.Get<IDataPackageRepository>().GetCache();
			if (cachedDatapackage == null)
			{
				// With nothing cached there is nothing to compare, so polling simply continues on
				// the next tick.
				return;
			}
			
			if (cachedDatapackage.DataPackageVersion != evmefenVersion)
			{
				// Polling stops here so a detected mismatch opens the popup only once.
				countdownCallback.Cancel();
				// show popup
				var promptModel = new PromptPopupModel<BootstrapEvents>(
					IoC.Get<ILoca>().Get("_INTERFACE_UI_UPDATE_POPUP_HEADER_"),
					IoC.Get<ILoca>().Get("_INTERFACE_UI_UPDATE_POPUP_TEXT_"),
					PromptPopupType.Ok, BootstrapEvents.RebootRequired, false);
				
				var workflow = new PromptPopupWorkflow<BootstrapEvents>();
				workflow.Model = promptModel;
				workflow.Init();
			}
		}
	}
}
