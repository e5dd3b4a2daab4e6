/*
 * Contract that supplies the current time, so callers can swap the clock.
 */
using System;

namespace Assets.Evmefen.Framework.Platform
{
	public interface ITime
	{
		DateTime GetNow();
	}
}
