/*
 * Tab events, with None as the zero value before TabButtonPressed.
 */
namespace Evmefen.Framework.Presentation.Tabs
{
	public enum TabEvents
	{
        None,
		TabButtonPressed
	}
}
