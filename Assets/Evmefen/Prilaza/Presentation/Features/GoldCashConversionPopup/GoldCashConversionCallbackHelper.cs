/*
 * Holds a parameter and a callback: a finished gold-to-cash conversion calls OnGoldCashComplete
 * with CallbackParams, and an aborted one does nothing.
 */
using System;

namespace Evmefen.Prilaza.Presentation.Features.GoldCashConversionPopup
{
	public class GoldCashConversionCallbackHelper<T> : IGoldCashConversionHelper
	{
		public T CallbackParams { get; set; }

		public Action<T> OnGoldCashComplete { get; set; }

		public void OnGoldCashConversionComplete()
		{
			OnGoldCashComplete(CallbackParams);
		}

		public void OnGoldCashConversionAborted()
		{
		}
	}
}
