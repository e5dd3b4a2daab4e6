/*
 * Busy tracking keyed by object references, with a settable BusyChanged callback that takes a
 * bool.
 */
using System;

namespace Evmefen.Framework.Platform
{
	public interface IBusyNotifier
	{
		Action<bool> BusyChanged { get; set; }
		void SetToBusy(object reference);
		void SetToDone(object reference);
		void SetAllToDone();
		bool IsBusy();
	}
}
