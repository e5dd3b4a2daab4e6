/*
 * Club level-up events, from the fame update through glow, fade and big-animation stages to the
 * reward screen switch, lootbox claim and finish.
 */
namespace Evmefen.Prilaza.Presentation.Features.Main
{
	public enum ClublevelupEvents
	{
        FameUpdated, ClublevelScalingAndGlowCompleted, FadeOutFameCompleted, FadeInFameCompleted, BigAnimationFinished, ClublevelUpCompleted, 
        ClubLevelUpBelohnungsScreenSwitch, ClubLevelClaimLootbox, ClubLevelFinshed
    }
}
