/*
 * Weltpokal events with None as zero. The blank lines between members do not affect numbering, so
 * PlayReplay is 10.
 */
namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
	public enum WeltpokalEvents
	{
		None,
	
		SpielStartenButtonPressed,
	
		SaisonAbschliessenConfirmed,
	
		SaisonAbschliessenPressedBeendetWorkflow,
	
		PlayLootboxAnimation,
		LootboxButtonPressed,
		BuyZusatzspielPressed,
		UpdateWeltpokalButton,
		AnimationPlayed,
		ReplayButtonPressed,
		PlayReplay
	}
}
