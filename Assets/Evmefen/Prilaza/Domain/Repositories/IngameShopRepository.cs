/*
 * Builds the in-game shop view and carries out its purchases: categories and their containers come
 * from the data package and are kept only while inside their time window, under their purchase
 * limit and near the player's club level. All instances share a static unlock record set through
 * SetCache, which holds the unlocked category ids and per-category, per-container purchase counts.
 * Visibility, limit and bought-amount checks all read that record, and ProcessSale updates it, so
 * it has to be set before GetCategories or any purchase runs. Purchases queue commands on the
 * command pipeline and then update resources, inventory, the record and tracking, either right
 * away (categories) or in the command callback (containers, intermediate items).
 */
using Evmefen.Shared.InversionOfControl;
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Command;
using Evmefen.Prilaza.Network.Commands.Lootbox;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities.Items;
using Evmefen.Prilaza.Network.Commands.IngameShop;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Shared;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.UIEntities;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Prilaza.Platform.Loca;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public class IngameShopRepository : IIngameShopRepository
    {

        /// <summary>
        /// Static, so every repository instance reads and writes the same unlock record.
        /// BoughtContainer maps category id to a map of container id to purchase count;
        /// AvailableKategorien holds the unlocked category ids.
        /// </summary>
        private static readonly Cache<IngameShopFreischaltung> Cache = new Cache<IngameShopFreischaltung>();
        /// <summary>
        /// Static as well, so a selection made through one instance is returned by any other.
        /// </summary>
        private static IngameShopContainerWrapper lastSelectedIngameShopContainerWrapper;

        public IngameShopRepository()
        {
        }


        /// <summary>
        /// Replaces the whole record. Later visibility, limit and bought-amount checks see only the
        /// new data.
        /// </summary>
        public void SetCache(IngameShopFreischaltung freischaltung)
        {
            Cache.Data = freischaltung;

        }

        /// <summary>
        /// Turns each visible category into a wrapper, with wrappers for its visible containers
        /// sorted by id, then trims containers by club level. Both builders are reused across
        /// iterations, and each field is reassigned before CreateInstance is called.
        /// </summary>
        public IList<IngameShopKategorieWrapper> GetCategories()
        {
            IngameShopKategorieBuilder ingameShopKategorieBuilder = new IngameShopKategorieBuilder();
            IngameShopContainerBuilder ingameShopContainerBuilder = new IngameShopContainerBuilder();
            IList<IngameShopKategorieWrapper> ingameShopKategorieWrapper = new List<IngameShopKategorieWrapper>();
            foreach (IngameShopKategorie ingameShopKategorie in IoC.Get<IDataPackageRepository>().GetAllIngameShopKategories())
            {
                if (!IsKategorieVisible(ingameShopKategorie)) continue;
                ingameShopKategorieBuilder.Kategorie = ingameShopKategorie;
                // Every category wrapper is built against the same cached set of unlocked category
                // ids.
                ingameShopKategorieBuilder.AvailableKategories = Cache.Data.AvailableKategorien;
                ingameShopContainerBuilder.KategorieId = ingameShopKategorie.Id;

                // A fresh list for each category, so containers from the previous category never
                // carry over into this one.
                ingameShopKategorieBuilder.Container = new List<IngameShopContainerWrapper>();
                List<IngameShopContainer> containers = ingameShopKategorie.Container.OrderBy(entry => entry.Id).ToList();
                foreach (IngameShopContainer ingameShopContainer in containers)
                {
                    // Computed before the visibility check. For a hidden container the value is
                    // simply overwritten on the next pass.
                    ingameShopContainerBuilder.BoughtAmount = GetAmountBoughtContainer(ingameShopKategorie.Id, ingameShopContainer.Id);
                    if (!IsContainerVisible(ingameShopKategorie, ingameShopContainer)) continue;
                    ingameShopContainerBuilder.Container = ingameShopContainer;

                    IngameShopContainerWrapper container = IngameShopContainerWrapper.CreateInstance(ingameShopContainerBuilder);

                    // Only the first lootbox reference among the container's items is looked at.
                    // Containers without one keep no lootbox state and no guaranteed resource.
                    LootboxRef lootboxRef = container.Items.FirstOrDefault(x => x.Type == EntityType.LootboxRef) as LootboxRef;
                    if (lootboxRef != null)
                    {
                        Lootbox lootbox = IoC.Get<IDataPackageRepository>().GetLootbox(lootboxRef.LootboxName);
                        container.LootboxStateWrapper = new LootboxStateWrapper(new LootboxState(), lootbox);

                        // Only the first tier's Guaranteed entries are scanned. Each item list
                        // that has currencies overwrites GarantiertResource with its first
                        // currency at its minimum amount. So if two guaranteed lists both carry
                        // currencies, the one visited last decides the shown value.
                        foreach (LootboxRaritaetsEntry nextRaritaetsEntry in lootbox.ItemListenReferenz.Stufen.First().RaritaetsEntries[Raritaetsstufe.Guaranteed])
                        {
                            foreach (KeyValuePair<string, int> itemlist in nextRaritaetsEntry.ItemLists)
                            {
                                Itemliste itemliste = IoC.Get<IDataPackageRepository>().GetItemListe(itemlist.Key);
                                if (itemliste.Currencies != null && itemliste.Currencies.Count > 0)
                                {
                                    container.GarantiertResource = new Resource(itemliste.Currencies.First().Type, itemliste.Currencies.First().Amount.Min);
                                }
                            }
                        }
                    }


                    ingameShopKategorieBuilder.Container.Add(container);
                }
                ingameShopKategorieWrapper.Add(IngameShopKategorieWrapper.CreateInstance(ingameShopKategorieBuilder));
            }
            // Runs after all wrappers exist, because it needs every container's MindestLevel per
            // category and may remove whole categories.
            FilterClublevelContainers(ingameShopKategorieWrapper);
            return ingameShopKategorieWrapper;
        }

        public bool IsKategorieInTimeFrame(IngameShopKategorie ingameShopKategorie)
        {
            // Both bounds are strict and use local time: a category whose Start or Ende equals the
            // current moment counts as outside its window.
            return ingameShopKategorie.Start < DateTime.Now && ingameShopKategorie.Ende > DateTime.Now;
        }

        public bool IsContainerInTimeFrame(IngameShopContainer ingameShopContainer)
        {
            // Same strict, local-time window rule as for categories.
            return ingameShopContainer.Start < DateTime.Now && ingameShopContainer.Ende > DateTime.Now;
        }

        /// <summary>
        /// Negative once Ende has passed. It is not clamped to zero.
        /// </summary>
        public TimeSpan GetRemainingOfferTime(IngameShopContainer ingameShopContainer)
        {
            return ingameShopContainer.Ende - DateTime.Now;
        }

        public bool CanBuyKategorie(IngameShopKategorieWrapper kategorie)
        {
            // A free category is always buyable, whatever the resource balance.
            if (kategorie.Price == 0)
            {
                return true;
            }

            return IoC.Get<IResourcesRepository>().HasEnough(kategorie.ResourceType, kategorie.Price);
        }

        /// <summary>
        /// Queues the buy command, but does not wait for the server. The unlock, the price
        /// deduction, tracking, the event and the callback all happen immediately. The command
        /// callback only raises a communication error if the request failed.
        /// </summary>
        public void BuyKategorie(IngameShopKategorieWrapper kategorie, Action<IngameShopKategorieWrapper> callback)
        {
            ICommandPipeline commandInvoker = IoC.Get<ICommandPipeline>();
            int kategorieId = kategorie.Entity.Id;
            commandInvoker.Add(new BuyKategorieCommand(kategorieId, isSuccessful =>
            {
                if (isSuccessful == false)
                {
                    IoC.Get<IEventSystem>().Notify<CommunicationErrorEvent>(CommunicationErrorEvent.HttpError);
                }
            }));

            Cache.Data.AvailableKategorien.Add(kategorie.Entity.Id);
            // Deducting first means the balance read for tracking right after is already the
            // post-purchase value.
            IoC.Get<IResourcesRepository>().Reduce(kategorie.ResourceType, kategorie.Price);

            ITrackingProperties trackingProperties =
                new ResourcesTrackingProperties(
                    IoC.Get<IResourcesRepository>().Get(kategorie.ResourceType), "-" + kategorie.Price,
                    "IngameShop" + kategorie.Entity.Name).Init();

            // Euro maps to the euro event; every other resource type is tracked as a coin
            // purchase.
            TrackingEvents trackingEvent = kategorie.ResourceType == ResourceType.Euro ? TrackingEvents.ResourcesPurchasedEuro : TrackingEvents.ResourcesPurchasedCoins;
            IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(trackingEvent, trackingProperties));

            Cache.Data.AvailableKategorien.Add(kategorie.Entity.Id);
            // Unlocks the wrapper in place, so the caller's view updates without rebuilding the
            // categories.
            kategorie.IsLocked = false;
            IoC.Get<IPublishSubscribe>().Publish(new IngameShopBuyedEvent<IngameShopKategorieWrapper>(kategorie));
            callback.Invoke(kategorie);
        }

        /// <summary>
        /// Requires all three: enough money (or a free price), at least one purchase left, and a
        /// club level that is not too low.
        /// </summary>
        public bool CanBuyContainer(IngameShopContainerWrapper container)
        {
            if (!HasEnoughMoney(container))
            {
                return false;
            }

            return container.PurchasesLeft > 0 && !container.IsClubLevelTooLow;
        }

        /// <summary>
        /// Buys one container through one of two commands, depending on whether its items include a
        /// lootbox reference. In the lootbox path a null content result raises an error and stops,
        /// so nothing local changes. In the plain path ProcessSale runs even when the command
        /// reports failure.
        /// </summary>
        public void BuyContainer(IngameShopContainerWrapper container, Action<IngameShopContainerWrapper> callback)
        {
            IngameShopContainerFreischaltung freischaltung = new IngameShopContainerFreischaltung();
            freischaltung.KategorieId = container.Kategorie.Entity.Id;
            freischaltung.ContainerId = container.Entity.Id;

            // Published before the command is even queued, so it is recorded whether or not the
            // purchase later succeeds.
            IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.ShopItemPurchased, new ItemPurchasedTrackingProperties().Init()));

            LootboxRef lootboxRef = container.Items.FirstOrDefault(x => x.Type == EntityType.LootboxRef) as LootboxRef;
            if (lootboxRef != null)
            {
                IoC.Get<ICommandPipeline>().Add(new BuyContainerLootboxCommand(freischaltung, lootboxContent =>
                {
                    if (lootboxContent == null)
                    {
                        IoC.Get<IEventSystem>().Notify<CommunicationErrorEvent>(CommunicationErrorEvent.HttpError);
                        return;
                    }
                    LootboxContentBuilder lootboxContentBuilder = new LootboxContentBuilder();
                    lootboxContentBuilder.Lootbox = IoC.Get<IDataPackageRepository>().GetLootbox(lootboxRef.LootboxName);
                    lootboxContentBuilder.LootboxContent = lootboxContent;
                    // Resets the lootbox state to a fresh one for the box that was just bought.
                    container.LootboxStateWrapper = new LootboxStateWrapper(new LootboxState(), lootboxContentBuilder.Lootbox);
                    container.LootboxContentWrapper = LootboxContentWrapper.CreateInstance(lootboxContentBuilder);
                    // Static assignment, so the last opened lootbox is what any following lootbox
                    // tracking reads.
                    LootboxTrackingProperties.Lootbox = container.LootboxContentWrapper.Lootbox;
                    // Applied before ProcessSale, so the lootbox contents land before the sale's
                    // own items and rewards.
                    IoC.Get<ILootboxRepository>().ProcessLootboxContent(lootboxContent);
                    ProcessSale(container, callback);
                }));
            }
            else
            {
                IoC.Get<ICommandPipeline>().Add(new BuyContainerCommand(freischaltung, isSuccessful =>
                {
                    if (isSuccessful == false)
                    {
                        IoC.Get<IEventSystem>().Notify<CommunicationErrorEvent>(CommunicationErrorEvent.HttpError);
                    }
                    ProcessSale(container, callback);
                }));
            }
        }

        /// <summary>
        /// Credits each positive reward field of the container to its resource. Zero or negative
        /// values are skipped. Only coin and euro credits are tracked, and each is tracked with the
        /// balance read after the raise.
        /// </summary>
        public void RaiseResources(IngameShopContainerWrapper container)
        {
            IResourcesRepository resourcesRepository = IoC.Get<IResourcesRepository>();
            if (container.Entity.ErhaltPrilazaCoin > 0)
            {
                resourcesRepository.Raise(ResourceType.PrilazaCoins, container.Entity.ErhaltPrilazaCoin);
                ITrackingProperties trackingProperties = new ResourcesTrackingProperties(IoC.Get<IResourcesRepository>().Get(ResourceType.PrilazaCoins), "+" + container.Entity.ErhaltPrilazaCoin, "IngameShop").Init();
                IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.CoinsReceived, trackingProperties));
            }
            if (container.Entity.ErhaltEuro > 0)
            {
                resourcesRepository.Raise(ResourceType.Euro, container.Entity.ErhaltEuro);
                ITrackingProperties trackingProperties = new ResourcesTrackingProperties(IoC.Get<IResourcesRepository>().Get(ResourceType.Euro), "+" + container.Entity.ErhaltEuro, "IngameShop").Init();
                IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.CashReceived, trackingProperties));
            }
            if (container.Entity.ErhaltKraftKnowHow > 0)
            {
                resourcesRepository.Raise(ResourceType.KraftKnowHow, container.Entity.ErhaltKraftKnowHow);
            }
            if (container.Entity.ErhaltPsychologieKnowHow > 0)
            {
                resourcesRepository.Raise(ResourceType.PsychologieKnowHow, container.Entity.ErhaltPsychologieKnowHow);
            }
            if (container.Entity.ErhaltTechnikKnowHow > 0)
            {
                resourcesRepository.Raise(ResourceType.TechnikKnowHow, container.Entity.ErhaltTechnikKnowHow);
            }
        }

        public void UpdateHasEnoughMoney(IngameShopContainerWrapper container)
        {
            // Refreshes the flag on the wrapper itself, for use after balances change outside a
            // purchase.
            container.HasEnoughMoneyToBuy = HasEnoughMoney(container);
        }

        public int GetAmountNewBadges()
        {
            // Always reports zero new badges.
            return 0;
        }

        public IngameShopContainerWrapper GetLastSelectedContainer()
        {
            return lastSelectedIngameShopContainerWrapper;
        }

        public void SetSelectedContainer(IngameShopContainerWrapper ingameShopContainerWrapper)
        {
            lastSelectedIngameShopContainerWrapper = ingameShopContainerWrapper;
        }

        public bool CanBuyZwischenItem(ZwischenItem item)
        {
            // A zero cost is always buyable. Otherwise the PrilazaCoins balance is compared
            // against Cost.Value.
            if (item.Cost.Value == 0)
            {
                return true;
            }

            return IoC.Get<IResourcesRepository>().HasEnough(ResourceType.PrilazaCoins, item.Cost.Value);
        }

        /// <summary>
        /// Every local effect runs inside the command callback, whether or not the request
        /// succeeded. That means one unit is added to the inventory, the item's cost is deducted in
        /// its own cost type, and the callback receives the success flag. A failure additionally
        /// raises a communication error.
        /// </summary>
        public void BuyZwischenItem(long id, Action<bool> callback)
        {
            IoC.Get<ICommandPipeline>().Add(new BuyZwischenItemCommand(id, isSuccessful =>
            {
                if (isSuccessful == false)
                {
                    IoC.Get<IEventSystem>().Notify<CommunicationErrorEvent>(CommunicationErrorEvent.HttpError);
                }
                IoC.Get<IInventarRepository>().Add(ItemHelper.BuildUniqueId(EntityType.ZwischenItem, id), 1);

                ZwischenItem item = IoC.Get<IDataPackageRepository>().GetZwischenItem(id);
                IoC.Get<IResourcesRepository>().Reduce(item.Cost.Type, item.Cost.Value);

                ITrackingProperties trackingProperties =
                    new ResourcesTrackingProperties(
                        IoC.Get<IResourcesRepository>().Get(item.Cost.Type), "-" + item.Cost.Value,
                        "BuyUpgradeItem").Init();
                TrackingEvents trackingEvent = item.Cost.Type == ResourceType.Euro ? TrackingEvents.ResourcesPurchasedEuro : TrackingEvents.ResourcesPurchasedCoins;
                IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(trackingEvent, trackingProperties));

                callback.Invoke(isSuccessful);
            }));
        }

        /// <summary>
        /// Order matters here. Deducting first makes the tracked balance and HasEnoughMoney reflect
        /// the post-purchase amount. Updating the cache before HasPurchasesLeft and
        /// IsKategorieVisible lets them see the new count. For example, with KaufLimit 1 the count
        /// becomes 1, HasPurchasesLeft turns false, and a category whose only container that was
        /// becomes unavailable.
        /// </summary>
        private void ProcessSale(IngameShopContainerWrapper container, Action<IngameShopContainerWrapper> callback)
        {
            IoC.Get<IResourcesRepository>().Reduce(container.CurrencyType, container.Price);

			var title = IoC.Get<IItemLocaProvider>().GetShopItemNameDefaultLanguage(container.Entity.Name, container.Items);
            ITrackingProperties trackingProperties = new ResourcesTrackingProperties(IoC.Get<IResourcesRepository>().Get(container.CurrencyType), "-" + container.Price, "BuyShop/" + IoC.Get<ILoca>().GetDefaultLanguageLoca(container.Kategorie.Entity.Name), title).Init();
                    TrackingEvents trackingEvent = container.CurrencyType == ResourceType.Euro ? TrackingEvents.ResourcesPurchasedEuro : TrackingEvents.ResourcesPurchasedCoins;
            IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(trackingEvent, trackingProperties));
            AddContainerToCache(container);
            // Decremented locally, separately from the cached count that HasPurchasesLeft reads.
            container.PurchasesLeft -= 1;
            container.HasPurchasesLeft = HasPurchasesLeft(container.Kategorie.Entity, container.Entity);
            IoC.Get<IInventarRepository>().Add(container.Items);
            container.HasEnoughMoneyToBuy = HasEnoughMoney(container);
            container.Kategorie.IsAvailable = IsKategorieVisible(container.Kategorie.Entity);
            // Rewards are credited after the price is deducted, so a container that pays out the
            // same currency it costs changes the balance by the difference.
            RaiseResources(container);
            IoC.Get<IPublishSubscribe>().Publish(new IngameShopBuyedEvent<IngameShopContainerWrapper>(container));
            callback.Invoke(container);
        }

        private bool HasEnoughMoney(IngameShopContainerWrapper container)
        {
            // Free containers always pass. A negative price fails, because only positive prices
            // reach the balance check.
            if (container.Price == 0)
            {
                return true;
            }

            return container.Price > 0 && IoC.Get<IResourcesRepository>().HasEnough(container.CurrencyType, container.Price);
        }

        /// <summary>
        /// Creates the inner map on a category's first purchase. A container's first purchase
        /// stores 1, and later ones increment it.
        /// </summary>
        private void AddContainerToCache(IngameShopContainerWrapper container)
        {
            if (!Cache.Data.BoughtContainer.ContainsKey(container.Kategorie.Entity.Id))
            {
                Cache.Data.BoughtContainer[container.Kategorie.Entity.Id] = new Dictionary<int, int>();
            }
            if (!Cache.Data.BoughtContainer[container.Kategorie.Entity.Id].ContainsKey(container.Entity.Id))
            {
                Cache.Data.BoughtContainer[container.Kategorie.Entity.Id][container.Entity.Id] = 1;
            }
            else
            {
                Cache.Data.BoughtContainer[container.Kategorie.Entity.Id][container.Entity.Id] += 1;
            }
        }

        /// <summary>
        /// A category is visible only inside its time window, with at least one container, and with
        /// at least one of those containers visible. Null and empty container lists both hide it.
        /// </summary>
        private bool IsKategorieVisible(IngameShopKategorie kategorie)
        {
            if (!IsKategorieInTimeFrame(kategorie))
            {
                return false;
            }
            if (kategorie.Container == null || kategorie.Container.Count <= 0)
            {
                return false;
            }
            if (kategorie.Container.All(x => !IsContainerVisible(kategorie, x)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A KaufLimit of zero or less means unlimited. Otherwise the cached count must stay below
        /// it. For example, with limit 3, two purchases give true and three give false. A missing
        /// category or container entry counts as zero purchases.
        /// </summary>
        private bool HasPurchasesLeft(IngameShopKategorie kategorie, IngameShopContainer container)
        {
            if (container.KaufLimit <= 0)
            {
                return true;
            }
            if (!Cache.Data.BoughtContainer.ContainsKey(kategorie.Id))
            {
                return true;
            }
            Dictionary<int, int> containerList = Cache.Data.BoughtContainer[kategorie.Id];
            if (!containerList.ContainsKey(container.Id))
            {
                return true;
            }
            int amount = containerList[container.Id];
            return amount < container.KaufLimit;
        }

        private bool IsContainerVisible(IngameShopKategorie kategorie, IngameShopContainer container)
        {
            // Combines the time window with the purchase limit. Club level is handled separately
            // in FilterClublevelContainers.
            return IsContainerInTimeFrame(container) && HasPurchasesLeft(kategorie, container);
        }

        private int GetAmountBoughtContainer(int kategorieId, int containerId)
        {
            // Missing category or container entries mean nothing has been bought yet, so 0 is
            // returned.
            if (!Cache.Data.BoughtContainer.ContainsKey(kategorieId))
            {
                return 0;
            }
            Dictionary<int, int> containerList = Cache.Data.BoughtContainer[kategorieId];
            if (!containerList.ContainsKey(containerId))
            {
                return 0;
            }
            return containerList[containerId];
        }

        /// <summary>
        /// Per category, picks a threshold and removes containers whose MindestLevel exceeds it. If
        /// every container is above the club level, the threshold is club level + 1. Otherwise it
        /// is the lowest MindestLevel above the club level. If nothing is above, the category is
        /// untouched. For example, at club level 5 with levels 3, 7, 9, the threshold is 7 and only
        /// 9 goes. With levels 8 and 9 the threshold is 6, every container goes, and the category
        /// is dropped.
        /// </summary>
        private void FilterClublevelContainers(IList<IngameShopKategorieWrapper> kategories)
        {
            int clublevel = IoC.Get<IClublevelRepository>().Get();
            // Removals are collected first and applied afterwards, because a list cannot be
            // changed while it is being enumerated.
            List<IngameShopKategorieWrapper> kategoriesToRemove = new List<IngameShopKategorieWrapper>();
            foreach (IngameShopKategorieWrapper nextKategorie in kategories)
            {
                // All is true on an empty list, so an empty category also takes this branch and
                // ends up removed.
                bool allItemsTooHigh = nextKategorie.Containers.All(x => x.Entity.MindestLevel > clublevel);
                int newClubLevel;
                if (allItemsTooHigh)
                {
                    newClubLevel = clublevel + 1;
                }
                else
                {
                    IngameShopContainerWrapper containerWrapper =
                        nextKategorie.Containers.Where(x => x.Entity.MindestLevel > clublevel)
                            .OrderBy(x => x.Entity.MindestLevel).FirstOrDefault();
                    if (containerWrapper == null)
                    {
                        continue;
                    }
                    newClubLevel = containerWrapper.Entity.MindestLevel;
                }
                // Collected separately for the same reason: Containers is being enumerated in the
                // loop below.
                List<IngameShopContainerWrapper> containersToRemove = new List<IngameShopContainerWrapper>();

                foreach (IngameShopContainerWrapper nextContainer in nextKategorie.Containers)
                {
                    if (nextContainer.Entity.MindestLevel > newClubLevel)
                    {
                        containersToRemove.Add(nextContainer);
                    }
                }

                foreach (IngameShopContainerWrapper nextContainer in containersToRemove)
                {
                    nextKategorie.Containers.Remove(nextContainer);
                }
                // A category left with no containers is dropped entirely rather than shown empty.
                if (!nextKategorie.Containers.Any())
                {
                    kategoriesToRemove.Add(nextKategorie);
                }
            }

            foreach (IngameShopKategorieWrapper nextKategorie in kategoriesToRemove)
            {
                kategories.Remove(nextKategorie);
            }
        }
    }
}
