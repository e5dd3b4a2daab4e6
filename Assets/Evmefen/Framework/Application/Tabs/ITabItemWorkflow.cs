/*
 * Sub-workflow for one tab item, with settable TabItemData and an active toggle.
 */
namespace Evmefen.Framework.Application.Tabs
{
	public interface ITabItemWorkflow : ISubWorkflow
	{
		TabItemData TabItemData { get; set; }
		void SetActive(bool isActive);
	}
}
