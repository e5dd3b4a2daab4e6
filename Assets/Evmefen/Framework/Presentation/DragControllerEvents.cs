/*
 * Drag controller events, with EndDrag as the only member.
 */
namespace Evmefen.Framework.Presentation
{
	public enum DragControllerEvents
	{
		EndDrag
	}
}
