/*
 * Overlay events: Interacted is 0 and Close is 1.
 */
namespace Evmefen.Framework.Presentation
{
	public enum OverlayEvents
	{
		Interacted,
		Close
	}
}
