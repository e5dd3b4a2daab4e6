/*
 * Lootbox building state bit flags, values 1 to 16, combinable.
 */
using System;

namespace Evmefen.Shared.Entities
{
	[Flags]
	public enum LootboxgebaeudeState
	{
		Upgradable = 1,
		Claimable = 2,
		Idle = 4,
		Claiming = 8,
		GebaeudeUnlocked = 16
	}
}
