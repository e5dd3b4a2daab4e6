/*
 * Drives the Kaderlimit popup: Init stores the model before base.Init, copies it to the view, and
 * only then calls view.Init, because the view reads its Model there.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;

namespace Evmefen.Prilaza.Presentation.Features.KaderlimitPopup
{
    public class KaderlimitPopupController : BaseController<KaderlimitPopupView>
    {
        private const int FixedSortingOrder = 3000;

        public KaderlimitPopupController()
            : base()
        {
        }

        public KaderlimitPopupModel Model { get; set; }

        public void Init(KaderlimitPopupModel model)
        {
            Model = model;
            base.Init();

            SetupData();
            view.Init();
            view.UpdateView();
        }

        /// <summary>
        /// Ignores the requested position and always passes 3000, so callers cannot change where
        /// this popup sorts.
        /// </summary>
        public override void SetSortingOrder(int orderPosition)
        {
            base.SetSortingOrder(FixedSortingOrder);
        }

        private void SetupData()
        {
            view.Model = Model;
        }
    }
}
