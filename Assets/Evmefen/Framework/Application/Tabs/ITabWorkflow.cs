/*
 * Tab switching by index, returning a bool for the requested switch.
 */
namespace Evmefen.Framework.Application.Tabs
{
	public interface ITabWorkflow
	{
        bool SwitchToTab(int index);
    }
}
