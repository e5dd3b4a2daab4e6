/*
 * Controller that shows one of several content objects at a time.
 */
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Framework.Presentation
{
    public class TabController<TView> : BaseController<TView>, ITabController
        where TView : BaseView
    {
        public GameObject[] TabContents;

        /// <summary>
        /// Activates only the matching index. With three contents, ShowTab(1) gives off, on, off,
        /// and an out-of-range index hides all of them.
        /// </summary>
        public void ShowTab(int tabNumberToShow)
        {
            for (int i = 0; i < TabContents.Length; i++)
            {
                  if (i != tabNumberToShow)
                  {
                    TabContents[i].SetActive(false);
                  }
                  else
                  {
                    TabContents[i].SetActive(true);
                  }
                    
            }
        }
    }
}
