using System;

namespace Assets.Evmefen.Framework.Platform
{
	/// <summary>
	/// The current time, in the server's time zone (UTC) as the backend's timestamps.
	/// </summary>
	public class Time : ITime
	{
		public DateTime GetNow()
		{
			// UtcNow rather than Now, so values compare with backend timestamps without zone
			// shifts.
			return DateTime.UtcNow;
		}
	}
}
