/*
 * Workflow for the BitteWarten overlay, which follows the global busy notifier: when it turns
 * busy, the overlay shows with a new hint and its background appears after half a second. Busy
 * changes of the command pipeline are forwarded into the busy notifier with the pipeline as the
 * owner, so both sources drive the same overlay.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Generic.BitteWarten;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using System;

namespace Evmefen.Prilaza.Application
{
	public class BitteWartenWorkflow : ControllerWorkflow<BitteWartenController>
	{
		private const float WaitTimeUntilShowingBusy = 0.5f;
		
		private ICountdownCallback currentTimer;
		
		private bool isShowing;
		private bool oldIsBusy;
		private DateTime startTime;

		public override void Init()
		{
			base.Init();

			var busyNotifier = IoC.Get<IBusyNotifier>();
			busyNotifier.BusyChanged += BusyChanged;
			IoC.Get<ICommandPipeline>().BusyChanged += CommandPipelineBusyChanged;
		}

		public override void Exit()
		{
			base.Exit();
			
			// Assigning null removes every BusyChanged handler on the notifier, not only this
			// workflow's.
			IoC.Get<IBusyNotifier>().BusyChanged = null;
			IoC.Get<ICommandPipeline>().BusyChanged -= CommandPipelineBusyChanged;
		}

		protected override void ControllerLoaded(System.Action controllerInitiolized)
		{
			var config = IoC.Get<IDataPackageRepository>().GetBitteWartenConfiguration();
			var hintModel = new HintModel(config.Hints);
			Controller.Init(hintModel);
			// The overlay starts hidden and only appears in response to a busy change.
			Controller.Hide(null);
		}

		protected override ScreenTyp GetScreenTyp()
		{
			return ScreenTyp.BitteWartenScreen;
		}
		
		private void BusyChanged(bool isBusy)
		{
			// Repeated reports of the same state are ignored. On a real change any running timer
			// is cancelled, so a stale timer can't show the background.
			if (oldIsBusy == isBusy)
				return;
			
			oldIsBusy = isBusy;
			if (currentTimer != null)
			{
				currentTimer.Cancel();
			}

			if (isBusy)
			{
				currentTimer = IoC.Get<ICountdownCallback>();
				isShowing = true;
				var config = IoC.Get<IDataPackageRepository>().GetBitteWartenConfiguration();
				var hintModel = new HintModel(config.Hints);
				Controller.UpdateHint(hintModel);
				Controller.Show();
				currentTimer.Start(WaitTimeUntilShowingBusy, TimerFinished);
				startTime = DateTime.Now;
			}
			else if (isShowing)
			{
				isShowing = false;
				Controller.Hide(null);
			}
		}
		
		private void CommandPipelineBusyChanged(bool isBusy)
		{
			if (isBusy)
			{
				IoC.Get<IBusyNotifier>().SetToBusy(IoC.Get<ICommandPipeline>());
			}
			else
			{
				IoC.Get<IBusyNotifier>().SetToDone(IoC.Get<ICommandPipeline>());
			}
		}
		
		private void TimerFinished()
		{
			Controller.ShowBackground();
		}
	}
}
