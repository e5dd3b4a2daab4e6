/*
 * Screen position of the tutorial coach's speech bubble.
 */
namespace Evmefen.Shared.Entities
{
	public enum TutorialCoachBubblePosition
	{
		CenterCenter,
		TopCenter,
		BottomCenter
	}
}
