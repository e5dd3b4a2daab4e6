/*
 * Seven arrow directions, ArrowDown at 0 to ArrowRightDown at 6, and two colors, Blue at 0 and Red
 * at 1.
 */
namespace Evmefen.Prilaza.Presentation
{
	public enum TutorialArrowType
	{
		ArrowDown,
		ArrowLeftUp,
		ArrowLeftMiddle,
		ArrowLeftDown,
		ArrowRightUp,
		ArrowRightMiddle,
		ArrowRightDown
	}

	public enum TutorialArrowColor
	{
		Blue,
		Red
	}
}
