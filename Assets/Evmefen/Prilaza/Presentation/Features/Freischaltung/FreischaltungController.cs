/*
 * Controller for the unlock dialog: Init runs the base controller setup first, then hands the
 * building wrapper to the view so the view can fill itself.
 */
namespace Evmefen.Prilaza.Presentation.Features.Freischaltung
{
    using Evmefen.Prilaza.Domain.Entities;
    using Evmefen.Framework.Presentation;

    public class FreischaltungController : BaseController<FreischaltungView>
    {
        public void Init(GebaeudeWrapper wrapper)
        {
            base.Init();

            this.view.Init(wrapper);
        }
    }
}
