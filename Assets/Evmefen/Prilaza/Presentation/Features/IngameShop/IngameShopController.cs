/*
 * Drives the in-game shop view: Init sets the cash and coin counters, adds one category per
 * wrapper in list order, stores the start position and shows the view; the other methods forward
 * later position, cash and coin changes to the view.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.IngameShop {
    public class IngameShopController : BaseController<IngameShopView> {

        public void Init(IList<IngameShopKategorieWrapper> kategorien, IngameShopStartPosition startPosition, int cash, int coins) {
            base.Init();

            this.view.SetCash(cash);
            this.view.SetCoins(coins);

            // An empty list adds no categories, and the view is still shown.
            foreach (var kategorie in kategorien) {
                this.view.AddKategorie(kategorie);
            }

            this.view.StartPosition = startPosition;
            this.Show();
        }

        public void ShowPosition(IngameShopStartPosition position) {
            this.view.UpdateView(position);
        }

        public void CashChanged(int cash) {
            this.view.CashChanged(cash);
        }

        public void CoinsChanged(int coins) {
            this.view.CoinsChanged(coins);
        }
    }
}
