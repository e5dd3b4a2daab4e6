/*
 * Controller base for TabView-based views, adding an empty virtual UpdateView for subclasses to
 * override.
 */
using Evmefen.Prilaza.Presentation;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Presentation.Tabs;
using UnityEngine;

namespace Evmefen.Framework.Presentation.Tabs
{
    public class TabController<TView> : BaseController<TView>, ITabController
        where TView : TabView
    {
        public virtual void UpdateView()
        {
        }
    }
}
