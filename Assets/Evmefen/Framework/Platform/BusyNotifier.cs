using System;
using System.Collections.Generic;

namespace Evmefen.Framework.Platform
{
	/// <summary>
	/// Busy while at least one reference has been set to busy and not to done; reports each change.
	/// </summary>
	public class BusyNotifier : IBusyNotifier
	{
		/// <summary>
		/// A set, so marking the same reference busy twice counts once and a single SetToDone
		/// clears it.
		/// </summary>
		private readonly HashSet<object> busyReferences = new HashSet<object>();

		public Action<bool> BusyChanged { get; set; }

		public void SetToBusy(object reference)
		{
			bool wasBusy = this.IsBusy();
			this.busyReferences.Add(reference);
			this.OnChanged(wasBusy);
		}

		public void SetToDone(object reference)
		{
			bool wasBusy = this.IsBusy();
			this.busyReferences.Remove(reference);
			this.OnChanged(wasBusy);
		}

		/// <summary>
		/// Drops every reference at once, whoever set it.
		/// </summary>
		public void SetAllToDone()
		{
			bool wasBusy = this.IsBusy();
			this.busyReferences.Clear();
			this.OnChanged(wasBusy);
		}

		public bool IsBusy()
		{
			return this.busyReferences.Count > 0;
		}

		/// <summary>
		/// BusyChanged fires only when the state flips, with the new state.
		/// </summary>
		private void OnChanged(bool wasBusy)
		{
			if (wasBusy != this.IsBusy() && this.BusyChanged != null)
			{
				this.BusyChanged(this.IsBusy());
			}
		}
	}
}
