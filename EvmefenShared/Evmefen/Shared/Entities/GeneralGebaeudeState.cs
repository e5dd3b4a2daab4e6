/*
 * Building state bit flags, each a distinct power of two from 1 to 512, so several can be set at
 * once.
 */
using System;

namespace Evmefen.Shared.Entities
{
	[Flags]
	public enum GeneralGebaeudeState
	{
		Upgradable = 1,
		OnBuilding = 2,
		BuildingCompleteClaimable = 4,
		Builded = 8,
        Idle = 16,
        Renovierbar = 32,
        Brand = 64,
        SchuldenKonkurs = 128,
        SchuldenInsolvent = 256,
        KlubKonkurs = 512
	}
}
