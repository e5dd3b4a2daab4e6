/*
 * Side of the screen where the tutorial coach appears.
 */
namespace Evmefen.Shared.Entities
{
	public enum TutorialCoachPosition
	{
		Left,
		Right
	}
}
