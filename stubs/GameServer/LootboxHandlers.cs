// The game server's stand-in: /Lootbox, and what a lootbox holds when it is opened (also for shop, goals and rewards).
namespace Prilaza.Server
{
    using System.Collections.Generic;
    using System.Linq;
    using Evmefen.Shared;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.UIEntities;

    public static class LootboxHandlers
    {
        public static void Register(Routes routes)
        {
            routes.Add<long>("/Lootbox/Claim", Claim);
            routes.Add("/Lootbox/GetLastClublevelup", GetLastClublevelup);
        }

        /// <summary>
        /// The lootbox of a lootbox building (its first LootboxRef), or null.
        /// </summary>
        public static Lootbox LootboxOf(ServerState s, long instanceId)
        {
            GebaeudeInstance instance = s.Instance(instanceId);
            var gebaeude = instance == null ? null : s.Gebaeude(instance.UniqueId) as LootboxGebaeude;
            return gebaeude == null || gebaeude.LootboxRef == null ? null : s.DataPackage.GetLootboxByLootboxRef(gebaeude.LootboxRef.FirstOrDefault());
        }

        /// <summary>
        /// A charged lootbox building opens its lootbox; an empty content if it can't be claimed now.
        /// </summary>
        private static object Claim(ServerState s, long instanceId)
        {
            Lootbox lootbox = LootboxOf(s, instanceId);
            if (lootbox == null || !s.Club.LootboxStates.CanClaim(instanceId, lootbox, s.Now))
            {
                return new LootboxContent();
            }

            s.Club.LootboxStates.Claim(instanceId, lootbox, s.Now);
            return s.Give(Open(s, lootbox));
        }

        /// <summary>
        /// The lootbox of the club level reached, given to the club once per level-up; asked again, what it held.
        /// </summary>
        private static object GetLastClublevelup(ServerState s)
        {
            if (s.Clublevel > s.ClublevelupClublevel)
            {
                FameConfigurationEntry entry = s.DataPackage.FameKonfiguration.GetFameConfigurationEntry(s.Club.FamePunkte);
                s.ClublevelupContent = s.Give(Open(s, s.DataPackage.GetLootboxByLootboxRef(entry == null ? null : entry.LootboxRef)));
                s.ClublevelupClublevel = s.Clublevel;
            }

            return s.ClublevelupContent ?? new LootboxContent();
        }

        /// <summary>
        /// What a lootbox holds: from each of its item lists, the currencies (within their Min..Max) and one entry's
        /// items, the entries taken in turn by their weight. The caller gives it to the club (ServerState.Give).
        /// </summary>
        public static LootboxContent Open(ServerState s, Lootbox lootbox)
        {
            var content = new LootboxContent();
            if (lootbox == null)
            {
                return content;
            }

            LootboxItemListenReferenz referenz = lootbox.ItemListenReferenz;
            IEnumerable<string> listen = new[] { referenz.StandardItemListen, referenz.SelteneItemListen, referenz.EpischeItemListen }
                .Where(x => x != null).SelectMany(x => x);
            int draw = s.Draws++;
            foreach (Itemliste liste in listen.Select(x => s.DataPackage.Itemlisten.FirstOrDefault(y => y.UniqueId == x)).Where(x => x != null))
            {
                foreach (ItemlisteCurrencyEntry currency in liste.Currencies)
                {
                    int spread = currency.Amount.Max - currency.Amount.Min + 1;
                    int amount = currency.Amount.Min + (spread > 0 ? (draw * 37) % spread : 0);
                    content.Currencies[currency.Type] = (content.Currencies.ContainsKey(currency.Type) ? content.Currencies[currency.Type] : 0) + amount;
                }

                List<ItemlisteEntry> byWeight = liste.Items.SelectMany(x => Enumerable.Repeat(x, System.Math.Max(1, x.Gewichtung))).ToList();
                if (byWeight.Count > 0)
                {
                    foreach (string item in byWeight[draw % byWeight.Count].Items)
                    {
                        content.Items[item] = (content.Items.ContainsKey(item) ? content.Items[item] : 0) + 1;
                    }
                }
            }

            return content;
        }

        public static LootboxContent OpenRef(ServerState s, string lootboxRefUniqueId)
        {
            return Open(s, s.DataPackage.GetLootboxByLootboxRef(lootboxRefUniqueId));
        }

        /// <summary>
        /// Goals, matches and trainings count towards the lootboxes that open on them.
        /// </summary>
        public static void IncreaseOeffnungsBedingungen(ServerState s, LootboxBedingung bedingung, int anzahl)
        {
            foreach (long instanceId in s.Club.LootboxStates.States.Keys.ToList())
            {
                Lootbox lootbox = LootboxOf(s, instanceId);
                if (lootbox != null && lootbox.OeffnungsBedingung == bedingung)
                {
                    s.Club.LootboxStates.IncreaseOeffnungsBedinungen(instanceId, lootbox, anzahl);
                }
            }
        }
    }
}
