/*
 * PlayMaker custom events: BallAnimationDone is 0 and LootboxClaimable is 1.
 */
namespace PlayMaker.CustomActions.Event
{
	public enum PlaymakerEvent
	{
		BallAnimationDone,
		LootboxClaimable
	}
}
