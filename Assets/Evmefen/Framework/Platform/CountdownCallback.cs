/*
 * Runs a one-shot countdown and a repeating timer as coroutines on the Bootstrap singleton. The
 * two are independent: Start only cancels an earlier countdown, and StartAndRepeat only stops an
 * earlier repeat. The countdown finishes only after both the frame-time wait and the UTC clock
 * have reached StartTime plus StartDauer. Either callback is skipped once a required GameObject
 * given to it has been destroyed.
 */
using System;
using System.Collections;
using Evmefen.Prilaza.Presentation;
using UnityEngine;

namespace Evmefen.Framework.Platform
{
	/// <summary>
	/// Calls back once after a wait, or again and again with the time passed since the last call, until cancelled.
	/// </summary>
	public class CountdownCallback : ICountdownCallback
	{
		/// <summary>
		/// Handle of the running countdown, or null when none is running; it lets Cancel stop it.
		/// </summary>
		private Coroutine countdown;
		private Coroutine repeat;

		/// <summary>
		/// StartTime and StartDauer together give the clock time the countdown must reach.
		/// </summary>
		public DateTime StartTime { get; set; }
		public double StartDauer { get; set; }

		public void Start(float waitTimeInSeconds, Action callbackWhenFinished)
		{
			this.Start(waitTimeInSeconds, callbackWhenFinished, null);
		}

		public void Start(double waitTimeInSeconds, Action callbackWhenFinished)
		{
			this.Start((float)waitTimeInSeconds, callbackWhenFinished, null);
			// This is set again after Start so the full double survives; Start stored it through a
			// float cast, so 0.1 would have held float 0.1.
			this.StartDauer = waitTimeInSeconds;
		}

		public void Start(float waitTimeInSeconds, Action callbackWhenFinished, GameObject requiredGo)
		{
			// Cancelling first means only one countdown runs at a time.
			this.Cancel();
			this.StartTime = DateTime.UtcNow;
			this.StartDauer = waitTimeInSeconds;
			this.countdown = Runner.StartCoroutine(this.Countdown(waitTimeInSeconds, callbackWhenFinished, requiredGo));
		}

		public void Cancel()
		{
			if (this.countdown != null)
			{
				Runner.StopCoroutine(this.countdown);
				this.countdown = null;
			}
		}

		public void StartAndRepeat(float waitTimeInSeconds, Action<TimeSpan> callbackWhenFinished)
		{
			this.StartAndRepeat(waitTimeInSeconds, callbackWhenFinished, null);
		}

		public void StartAndRepeat(float waitTimeInSeconds, Action<TimeSpan> callbackWhenFinished, GameObject requiredGo)
		{
			this.StopRepeat();
			// Stopping first means only one repeat runs at a time.
			this.repeat = Runner.StartCoroutine(this.Repeat(waitTimeInSeconds, callbackWhenFinished, requiredGo));
		}

		public void StopRepeat()
		{
			if (this.repeat != null)
			{
				Runner.StopCoroutine(this.repeat);
				this.repeat = null;
			}
		}

		private static MonoBehaviour Runner
		{
			get
			{
				return SingletonMonoBehaviour<Bootstrap>.Instance;
			}
		}

		private static bool IsGone(GameObject requiredGo, bool required)
		{
			// True only when a GameObject was given and it has since been destroyed, because Unity
			// makes destroyed objects compare equal to null.
			return required && requiredGo == null;
		}

		private IEnumerator Countdown(float waitTimeInSeconds, Action callbackWhenFinished, GameObject requiredGo)
		{
			// Captured before waiting: once the object is destroyed it compares null, and without
			// this flag a destroyed object would look as if none had been given.
			bool required = requiredGo != null;
			yield return new WaitForSeconds(waitTimeInSeconds);
			// the callers' end times are on the clock (StartTime + StartDauer): the frames' time may reach the end before it
			while (DateTime.UtcNow < this.StartTime.AddSeconds(this.StartDauer))
			{
				yield return null;
			}

			// Cleared before the callback runs, so the callback can start a new countdown without
			// it being cancelled.
			this.countdown = null;
			if (!IsGone(requiredGo, required))
			{
				callbackWhenFinished();
			}
		}

		private IEnumerator Repeat(float waitTimeInSeconds, Action<TimeSpan> callbackWhenFinished, GameObject requiredGo)
		{
			bool required = requiredGo != null;
			// Scaled game time. With a wait of 1 second, a tick may report, for example, 1.02
			// seconds, which is the measured time between ticks.
			float last = UnityEngine.Time.time;
			while (true)
			{
				yield return new WaitForSeconds(waitTimeInSeconds);

				if (IsGone(requiredGo, required))
				{
					// Cleared so a later StopRepeat has nothing left to stop.
					this.repeat = null;
					yield break;
				}

				float now = UnityEngine.Time.time;
				callbackWhenFinished(TimeSpan.FromSeconds(now - last));
				last = now;
			}
		}
	}
}
