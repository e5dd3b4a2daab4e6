/*
 * A view for the building-stage screen. Init sets PreventTransition before the controller shows
 * the view through BaseView.Show.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.Main.BuildMenu;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.Main
{
    public class GebaeudeStufenView : BaseView
    {
        public void Init()
        {
            PreventTransition = true;
        }

        public void Show(GebaeudeWrapper gebaeudeWrapper)
        {
            base.Show();
        }
    }
}
