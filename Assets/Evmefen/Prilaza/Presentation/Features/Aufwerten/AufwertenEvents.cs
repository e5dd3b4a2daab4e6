/*
 * Aufwerten screen events, covering the action itself, item purchase and details, flyout text,
 * completion, the reward and closing.
 */
namespace Evmefen.Prilaza.Presentation.Features.Aufwerten
{
	public enum AufwertenEvents
	{
	    Aufwerten,
	    BuyZwischenItem,
	    ShowItemDetails,
	    ShowFlyOutText,
	    AufwertenCompleted,
	    AufwertenRewardClosing,
	    AufwertenClosing }
}
