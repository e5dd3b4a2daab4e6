/*
 * League reward events: collect the lootbox award, and reward claimed.
 */
namespace Evmefen.Prilaza.Presentation.Features.Settings
{
	public enum LigaBelohnungEvents
	{
		CollectLootBoxAward,
		LigaBelohnungHasClaimed
	}
}
