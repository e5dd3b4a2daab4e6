/*
 * Turns a fixed number of steps into whole-number percentages. Each Report advances one step,
 * capped at the total, and passes the floored percentage to the callback.
 */
using System;
using UnityEngine;

namespace Evmefen.Prilaza.Domain.Repositories
{
	public class Progress
	{
		private int stepCount;
		private int currentStep;
		private Action<decimal> progressCallback;

		public Progress(int stepCount, Action<decimal> progressCallback)
		{
			this.stepCount = stepCount;
			this.progressCallback = progressCallback;
		}

		public void Report()
		{
			currentStep = Math.Min(currentStep + 1, stepCount);
			// With 3 steps, reports give 33, 66 and 100, and a fourth report stays at 100.
			progressCallback((decimal) Mathf.Floor(100 * ((float) currentStep / (float)stepCount)));
		}
	}
}
