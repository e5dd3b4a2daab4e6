using System;

namespace Evmefen.Framework.Platform.IronSourcePlattform
{
	/// <summary>
	/// How far a rewarded video got, and how long it ran.
	/// </summary>
	public struct IronSourceEventData
	{
		/// <summary>
		/// Last stage the video reached. A fresh request starts from the default value.
		/// </summary>
		public IronSourceEventStates State;
		public TimeSpan Duration;
	}
}
