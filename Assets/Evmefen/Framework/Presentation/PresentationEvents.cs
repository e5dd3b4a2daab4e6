/*
 * Presentation lifecycle events, numbered 0 to 3 in declaration order.
 */
namespace Evmefen.Framework.Presentation
{
    public enum PresentationEvents
    {
        Interacted,
        Initialized,
		Closed,
		ShowEnded
    }
}
