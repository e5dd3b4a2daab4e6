/*
 * Hover icon refresh scopes: training, lootbox, Baustellen, or all at once.
 */
namespace Evmefen.Prilaza.Presentation.Features.Main
{
	public enum HoverStateEvent
	{
		UpdateTrainingStates, UpdateLootboxStates, UpdateBaustellenStates, UpdateAllStates
	}
}
