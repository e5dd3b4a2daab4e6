/*
 * Wraps a shop category and chooses the shop position it belongs to from what its containers
 * grant.
 */
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Presentation.Features.IngameShop {
    public class IngameShopKategorieModel {

        public IngameShopKategorieModel(IngameShopKategorieWrapper wrapper) {
            this.Wrapper = wrapper;

            // Euro grants win over coins: a category with one container granting ErhaltEuro 5 and
            // another granting coins maps to Cash; with neither, or with no containers, it maps to
            // Top.
            if (wrapper.Containers.Any(x => x.Entity.ErhaltEuro > 0)) {
                this.ShopPosition = IngameShopStartPosition.Cash;
            }
            else if (wrapper.Containers.Any(x => x.Entity.ErhaltPrilazaCoin > 0)) {
                this.ShopPosition = IngameShopStartPosition.Coins;
            }
            else {
                this.ShopPosition = IngameShopStartPosition.Top;
            }
        }

        public IngameShopKategorieWrapper Wrapper { get; private set; }

        public IngameShopStartPosition ShopPosition { get; private set; }
    }
}
