/*
 * View base for tabs, with empty virtual Init and UpdateView hooks for subclasses.
 */
using Evmefen.Framework.Platform;
using UnityEngine;

namespace Evmefen.Framework.Presentation.Tabs
{
    public class TabView : BaseView, ITabView
    {
        public virtual void Init()
        {
        }

        public virtual void UpdateView()
        {
        }
    }
}
