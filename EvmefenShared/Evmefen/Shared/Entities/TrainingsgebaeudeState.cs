/*
 * Training building state bit flags, values 1 to 32, combinable.
 */
using System;

namespace Evmefen.Shared.Entities
{
	[Flags]
	public enum TrainingsgebaeudeState
	{
		Upgradable = 1,
		Inactive = 2,
		Running = 4,
		Finished = 8,
		Boosted = 16,
		Idle = 32
	}
}
