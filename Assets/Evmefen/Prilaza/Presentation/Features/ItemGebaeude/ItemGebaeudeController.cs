/*
 * Controller that forwards building data, reward item and lock updates to its ItemGebaeudeView.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Shared.Enums;
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.ItemGebaeude {
    public class ItemGebaeudeController : BaseController<ItemGebaeudeView> {

        /// <summary>
        /// Init makes the view visible right after initializing it, while UpdateView only refreshes
        /// its contents.
        /// </summary>
        public void Init(GebaeudeWrapper gebaeudeWrapper, RewardItemEntity rewardItemEntity) {
            base.Init();

            view.Init(gebaeudeWrapper, rewardItemEntity);
            view.Show();
        }

        public void UpdateView(GebaeudeWrapper gebaeudeWrapper, RewardItemEntity rewardItemEntity) {
            this.view.UpdateView(gebaeudeWrapper, rewardItemEntity);
        }

        public void UpdateSchloss(string itemUniqueId) {
            this.view.UpdateSchloss(itemUniqueId);
        }
    }
}
