/*
 * Thin controller that forwards item-detail setup and refreshes to its ItemDetailsView.
 */
using JetBrains.Annotations;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.ItemDetails {
    public class ItemDetailsController : BaseController<ItemDetailsView> {

        /// <summary>
        /// Passes the three flags to the view first, then fills it with item data through
        /// UpdateView, the same path used by later refreshes.
        /// </summary>
        public void Init(TrainingsitemWrapper itemWrapper, string buildingName, bool canSwitch, bool isSlotFree, bool canBeUsed) {
            base.Init();
            this.view.Init(canSwitch, isSlotFree, canBeUsed);
            this.UpdateView(itemWrapper, buildingName);
        }

        public void UpdateView(TrainingsitemWrapper itemWrapper, string buildingName) {
            this.view.UpdateView(itemWrapper, buildingName);
        }
    }
}
