// The game server's stand-in: /IngameShop, /Resources, /Inventar, /Tracking and /SpecialOffer.
namespace Prilaza.Server
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Evmefen.Shared;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Entities.Items;
    using Evmefen.Shared.Entities.SpecialOffers;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.RestEntity;
    using Evmefen.Shared.UIEntities;
    using Newtonsoft.Json.Linq;

    public static class ShopHandlers
    {
        public static void Register(Routes routes)
        {
            routes.Add("/IngameShop/Get", s => s.Club.IngameShop);
            routes.Add<int>("/IngameShop/BuyKategorie", BuyKategorie);
            // IngameShopContainerFreischaltung is empty in the shared code; the client sends KategorieId and ContainerId.
            routes.Add<JObject>("/IngameShop/BuyContainer", (s, f) => BuyContainer(s, f) != null);
            routes.Add<JObject>("/IngameShop/BuyContainerLootbox", BuyContainerLootbox);
            // No store: a purchase with real money is never paid.
            routes.Add<IngameShopContainerBuyRequest>("/IngameShop/BuyContainerStore", (s, r) =>
                new IngameShopContainerBuyResult { ValidState = IngameShopPurchaseValidationResult.PurchaseFailed });
            routes.Add<long>("/IngameShop/BuyZwischenItem", BuyZwischenItem);

            routes.Add("/Resources/GetResources", s => s.Resources());
            routes.Add<Resource>("/Resources/BuyNeededCashByGold", BuyNeededCashByGold);
            routes.Add("/Inventar/GetInventar", s => s.Club.Inventar);

            routes.Add<TrackingRequest>("/Tracking/RaiseSpendResources", (s, r) => Track(s, r.ResourceType, r.Amount));

            routes.Add("/SpecialOffer/GetSpecialOffersState", GetSpecialOffersState);
            routes.Add("/SpecialOffer/GetLastSpecialOfferPurchase", s => s.Club.SpecialOffers.LastPurchase ?? new SpecialOfferPurchase());
            routes.Add<string>("/SpecialOffer/OnSpecialOfferExpired", (s, storeId) =>
            {
                SpecialOfferHelper.ExpireSpecialOffer(s.Club.SpecialOffers.SpecialOffers, storeId);
                return true;
            });
        }

        private static bool CanAfford(ServerState s, int coins, int cash)
        {
            return s.Club.Coins >= coins && s.Club.Cash >= cash;
        }

        private static void Pay(ServerState s, int coins, int cash)
        {
            s.Pay(new Resource(ServerState.Coins, coins));
            s.Pay(new Resource(ServerState.Cash, cash));
        }

        private static bool CanBuyKategorie(ServerState s, int id)
        {
            IngameShopKategorie kategorie = s.DataPackage.IngameShopKategorie.FirstOrDefault(x => x.Id == id);
            return kategorie != null && !s.Club.IngameShop.AvailableKategorien.Contains(id) && CanAfford(s, kategorie.PreisPrilazaCoin, kategorie.PreisEuro);
        }

        private static object BuyKategorie(ServerState s, int id)
        {
            if (!CanBuyKategorie(s, id))
            {
                return false;
            }

            IngameShopKategorie kategorie = s.DataPackage.IngameShopKategorie.First(x => x.Id == id);
            Pay(s, kategorie.PreisPrilazaCoin, kategorie.PreisEuro);
            s.Club.IngameShop.AvailableKategorien.Add(id);
            return true;
        }

        private static int Bought(ServerState s, int kategorieId, int containerId)
        {
            Dictionary<int, int> kategorie;
            int count;
            return s.Club.IngameShop.BoughtContainer.TryGetValue(kategorieId, out kategorie) && kategorie.TryGetValue(containerId, out count) ? count : 0;
        }

        /// <summary>
        /// A container of an unlocked category, for coins or cash (one with a StoreId is sold only by the store).
        /// </summary>
        private static IngameShopContainer Container(ServerState s, JObject freischaltung, out int kategorieId)
        {
            kategorieId = freischaltung == null ? 0 : (int?)freischaltung["KategorieId"] ?? 0;
            int containerId = freischaltung == null ? 0 : (int?)freischaltung["ContainerId"] ?? 0;
            int id = kategorieId;
            IngameShopKategorie kategorie = s.DataPackage.IngameShopKategorie.FirstOrDefault(x => x.Id == id);
            return kategorie == null ? null : kategorie.Container.FirstOrDefault(x => x.Id == containerId);
        }

        private static bool CanBuyContainer(ServerState s, JObject freischaltung)
        {
            int kategorieId;
            IngameShopContainer container = Container(s, freischaltung, out kategorieId);
            bool offen = container != null && (container.Start == default(DateTime) || container.Start <= s.Now) && (container.Ende == default(DateTime) || s.Now < container.Ende);
            return offen && string.IsNullOrEmpty(container.StoreId) && s.Club.IngameShop.AvailableKategorien.Contains(kategorieId)
                && s.Clublevel >= container.MindestLevel && (container.KaufLimit <= 0 || Bought(s, kategorieId, container.Id) < container.KaufLimit)
                && CanAfford(s, container.PreisPrilazaCoin, container.PreisEuro);
        }

        /// <summary>
        /// Pays and gives the container's resources and items; a lootbox among its items is left for the caller to open.
        /// </summary>
        private static IngameShopContainer BuyContainer(ServerState s, JObject freischaltung)
        {
            int kategorieId;
            IngameShopContainer container = Container(s, freischaltung, out kategorieId);
            if (!CanBuyContainer(s, freischaltung))
            {
                return null;
            }

            Pay(s, container.PreisPrilazaCoin, container.PreisEuro);
            s.Add(ServerState.Coins, container.ErhaltPrilazaCoin);
            s.Add(ServerState.Cash, container.ErhaltEuro);
            foreach (var entry in container.Items.Where(x => IsItem(x.Name) && ItemHelper.GetItemType(x.Name) != EntityType.LootboxRef))
            {
                s.Club.Inventar.AddItemWithAmount(entry.Name, Math.Max(1, entry.AnzahlItems));
            }

            if (!s.Club.IngameShop.BoughtContainer.ContainsKey(kategorieId))
            {
                s.Club.IngameShop.BoughtContainer[kategorieId] = new Dictionary<int, int>();
            }

            s.Club.IngameShop.BoughtContainer[kategorieId][container.Id] = Bought(s, kategorieId, container.Id) + 1;
            return container;
        }

        private static object BuyContainerLootbox(ServerState s, JObject freischaltung)
        {
            IngameShopContainer container = BuyContainer(s, freischaltung);
            var content = new LootboxContent();
            if (container == null)
            {
                return content;
            }

            foreach (var entry in container.Items.Where(x => IsItem(x.Name) && ItemHelper.GetItemType(x.Name) == EntityType.LootboxRef))
            {
                LootboxContent opened = s.Give(LootboxHandlers.OpenRef(s, entry.Name));
                opened.Items.ToList().ForEach(x => content.Items[x.Key] = (content.Items.ContainsKey(x.Key) ? content.Items[x.Key] : 0) + x.Value);
                opened.Currencies.ToList().ForEach(x => content.Currencies[x.Key] = (content.Currencies.ContainsKey(x.Key) ? content.Currencies[x.Key] : 0) + x.Value);
            }

            return content;
        }

        private static bool IsItem(string uniqueId)
        {
            EntityType type;
            return !string.IsNullOrEmpty(uniqueId) && uniqueId.Contains("_") && Enum.TryParse(uniqueId.Split('_')[0], out type);
        }

        private static object BuyZwischenItem(ServerState s, long id)
        {
            ZwischenItem item = s.DataPackage.ZwischenItem.FirstOrDefault(x => x.Id == id);
            if (item == null || !s.Pay(item.Cost))
            {
                return false;
            }

            s.Club.Inventar.AddItemWithAmount(item.UniqueId, 1);
            return true;
        }

        /// <summary>
        /// The client sends the cost of the action that it lacks cash for; the club pays gold for the missing cash.
        /// The answer: the gold paid and the cash got (empty if there is nothing to buy or the gold is short).
        /// </summary>
        private static object BuyNeededCashByGold(ServerState s, Resource cost)
        {
            int cash = cost == null ? 0 : cost.Value - s.Club.Cash;
            var gold = new Resource(ServerState.Coins, s.DataPackage.GoldCashFormula.CashToGold(cash));
            if (cash <= 0 || !s.Pay(gold))
            {
                return new List<Resource>();
            }

            s.Add(ServerState.Cash, cash);
            return new List<Resource> { gold, new Resource(ServerState.Cash, cash) };
        }

        private static object Track(ServerState s, ResourceType type, int amount)
        {
            if (type == ServerState.Coins)
            {
                s.Club.Tracking.CoinsSpend += amount;
            }
            else
            {
                s.Club.Tracking.CashSpend += amount;
            }

            return true;
        }

        /// <summary>
        /// The special offers the club's level unlocked join the state once each.
        /// </summary>
        public static object GetSpecialOffersState(ServerState s)
        {
            SpecialOffersState state = s.Club.SpecialOffers;
            IEnumerable<SpecialOfferEntryKonfiguration> entries = s.DataPackage.SpecialOfferKonfiguration.GetAllAvailableSpecialOfferEntries(s.Clublevel)
                ?? new List<SpecialOfferEntryKonfiguration>();
            foreach (SpecialOfferEntryKonfiguration entry in entries.Where(x => SpecialOfferHelper.IsOfferNew(x, state.SpecialOffers, s.Club.IngameShop.Transactions)).ToList())
            {
                state.SpecialOffers.Add(SpecialOfferHelper.CreateSpecialOffer(entry));
            }

            return state;
        }
    }
}
