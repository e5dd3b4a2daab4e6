/*
 * Tutorial swipe gestures: Drag at 0 and LeftToRight at 1.
 */
namespace Evmefen.Prilaza.Presentation
{
	public enum TutorialSwipeType
	{
		Drag,
		LeftToRight
	}
}
