/*
 * Drives the level-up screen for one player candidate, which is supplied through the constructor.
 * When the controller loads, it is initialised with that candidate and the current club level from
 * the repository. Each incoming FussballspielerAufstiegEvents value is then forwarded to a single
 * controller call, such as starting an animation, allowing taps or raising a stat.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features.FussballspielerAufstieg;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Application
{
	public class FussballspielerAufstiegWorkflow : ControllerWorkflow<FussballspielerAufstiegController>, IListenerEventPayload<FussballspielerAufstiegEvents>
	{
		private readonly FussballspielerCandidate fussballspielerCandidate;
		
		public FussballspielerAufstiegWorkflow(FussballspielerCandidate fussballspielerCandidate)
		{
			this.fussballspielerCandidate = fussballspielerCandidate;
		}

		public bool IsHandled(FussballspielerAufstiegEvents eventPayload)
		{
			switch (eventPayload)
			{
				// Close is the only case that returns false; every other listed value, and any
				// unlisted value, returns true.
				case FussballspielerAufstiegEvents.Close:
					Controller.Close();
					return false;
				case FussballspielerAufstiegEvents.StartFaehigkeitGainAnim:
					Controller.StartFaehigkeitGainAnim();
					break;
				case FussballspielerAufstiegEvents.StartMaxFrischeGainAnim:
					Controller.StartMaxFrischeGainAnim();
					break;
				case FussballspielerAufstiegEvents.StartClublevelBarAnim:
					Controller.StartClublevelBarAnim();
					break;
				case FussballspielerAufstiegEvents.StartFrischePulseAnim:
					Controller.StartFrischePulseAnim();
					break;
				case FussballspielerAufstiegEvents.StartUiShakeAnim:
					Controller.StartUiShakeAnim();
					break;
				case FussballspielerAufstiegEvents.SetAllowTap:
					Controller.AllowTap();
					break;
				case FussballspielerAufstiegEvents.IncrementSpielerstaerke:
					Controller.IncrementSpielerstaerke();
					break;
				case FussballspielerAufstiegEvents.GainEmptyFaehigkeitSlot:
					Controller.GainEmptyFaehigkeitSlot();
					break;
				case FussballspielerAufstiegEvents.IncrementFrische:
					Controller.IncrementFrische();
					break;
				case FussballspielerAufstiegEvents.SetNewMaxFrische:
					Controller.SetNewMaxFrische();
					break;
			}

			// Unlisted event values make no controller call but still return true.
			return true;
		}

		protected override void ControllerLoaded(Action isFinishedCallback)
		{
			// The club level is read at load time, so it reflects the repository's state at the
			// moment the screen opens.
			Controller.Init(fussballspielerCandidate, IoC.Get<IClublevelRepository>().Get());
		}
	}
}
