/*
 * Controller for one tab item. It passes TabItemData to its view during SetupData and lets a
 * parent switch the tab on or off. TabItemData must be set before the prefab finishes loading,
 * since SetupData runs inside ContentLoaded.
 */
using Evmefen.Framework.Application.Tabs;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Presentation;
using UnityEngine;

namespace Evmefen.Framework.Presentation.Tabs
{
    public abstract class TabItemController<TView> : SubController<TView>, ITabItemController where TView : ITabItemView
    {

        public TabItemData TabItemData { get; set; }

        public void SetActive(bool isActive)
        {
            this.view.SetActive(isActive);
        }

        protected override void SetupData()
        {
            view.TabItemData = TabItemData;
        }
    }
}
