/*
 * Timer contract: one-shot Start overloads accept float or double seconds and an Action, and one
 * overload also takes a GameObject; StartAndRepeat passes a TimeSpan to its callback and is paired
 * with StopRepeat.
 */
using System;
using UnityEngine;

namespace Evmefen.Framework.Platform
{
	public interface ICountdownCallback
	{
        DateTime StartTime { get; set; }
        double StartDauer { get; set; }
		void Start(float waitTimeInSeconds, Action callbackWhenFinished);
		void Start(double waitTimeInSeconds, Action callbackWhenFinished);
		void Start(float waitTimeInSeconds, Action callbackWhenFinished, GameObject requiredGo);
		void Cancel();
		void StartAndRepeat(float waitTimeInSeconds, Action<TimeSpan> callbackWhenFinished);
        void StartAndRepeat(float waitTimeInSeconds, Action<TimeSpan> callbackWhenFinished, GameObject requiredGo);
		void StopRepeat();
	}
}
