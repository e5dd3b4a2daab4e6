/*
 * Tab item sub-controller with settable TabItemData and an active toggle, mirroring
 * ITabItemWorkflow.
 */
using Evmefen.Framework.Application.Tabs;

namespace Evmefen.Framework.Presentation.Tabs
{
	public interface ITabItemController : ISubController
	{
		TabItemData TabItemData { get; set; }
		void SetActive(bool isActive);
	}
}
