/*
 * Tab item sub-view with the same TabItemData and SetActive members as ITabItemController.
 */
using Evmefen.Framework.Application.Tabs;

namespace Evmefen.Framework.Presentation.Tabs
{
    public interface ITabItemView : ISubView
    {
        TabItemData TabItemData { get; set; }
        void SetActive(bool isActive);
    }
}
