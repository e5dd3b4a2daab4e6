// The game server's stand-in: /Transfermarkt (offers from the seed's pool, buying into the squad, selling).
namespace Prilaza.Server
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Entities.Transfermarkt;
    using Evmefen.Shared.RestEntity;
    using Newtonsoft.Json;

    public static class TransfermarktHandlers
    {
        public static void Register(Routes routes)
        {
            routes.Add("/Transfermarkt/GetNewAngeboteForFree", s =>
            {
                TransfermarktAngebote angebote = s.Club.TransfermarktAngebote;
                if (angebote.CanGetNewAngeboteForFree || s.Now >= angebote.ValidUntil)
                {
                    NeueAngebote(s);
                }

                return s.Club.TransfermarktAngebote;
            });
            routes.Add<Guid>("/Transfermarkt/KaufeFussballspieler", Kaufen);
            routes.Add<Guid>("/Transfermarkt/VerkaufeFussballspieler", Verkaufen);
        }

        /// <summary>
        /// One offer for each slot of the market's level, the pool's players in turn, priced by the shared
        /// TransfermarktCalculator in the slot's currency; valid for the market's AngebotCooldown.
        /// </summary>
        public static void NeueAngebote(ServerState s)
        {
            TransfermarktGebaeude gebaeude = s.DataPackage.TransfermarktGebaeude;
            GebaeudeInstance instance = s.Club.GebaeudeInstances.Values.FirstOrDefault(x => x.UniqueId == gebaeude.UniqueId);
            List<TransfermarktAngebotSlot> slots = gebaeude.GetSlotAngebote(Math.Max(1, instance == null ? 1 : instance.GebaeudeStufe));
            var angebote = new TransfermarktAngebote { ValidUntil = s.Now + gebaeude.AngebotCooldown.ToTimeSpan(), CanGetNewAngeboteForFree = false };
            foreach (TransfermarktAngebotSlot slot in s.TransfermarktPool.Count == 0 ? new List<TransfermarktAngebotSlot>() : slots)
            {
                var spieler = JsonConvert.DeserializeObject<Fussballspieler>(JsonConvert.SerializeObject(s.TransfermarktPool[s.Draws++ % s.TransfermarktPool.Count]));
                spieler.Id = Guid.NewGuid();
                spieler.TeamId = Guid.Empty;
                Resource price = slot.ResourceType == ServerState.Coins
                    ? TransfermarktCalculator.GetHardCurrencyKaufPrice(spieler, s.DataPackage)
                    : TransfermarktCalculator.GetSoftCurrencyKaufPrice(spieler, s.DataPackage);
                angebote.Angebote.Add(new TransfermarktAngebot { Fussballspieler = spieler, Price = price, KaderlimitIgnorieren = slot.KaderlimitIgnorieren });
            }

            s.Club.TransfermarktAngebote = angebote;
        }

        /// <summary>
        /// An offered player joins the squad for his price, if the squad limit (Mannschaftsquartier) allows.
        /// </summary>
        private static object Kaufen(ServerState s, Guid id)
        {
            TransfermarktAngebot angebot = s.Club.TransfermarktAngebote.Angebote.FirstOrDefault(x => x.Fussballspieler.Id == id && !x.Verpflichtet);
            List<int> kaderlimit = s.DataPackage.MannschaftsquartierGebaeude.GebaeudeStufeKaderlimit;
            bool platz = angebot != null && (angebot.KaderlimitIgnorieren || kaderlimit.Count == 0 || s.Club.Team.Count < kaderlimit[0]);
            if (!platz || !s.Pay(angebot.Price))
            {
                return new KaufeFussballspielerResponse { KaufeSuccessful = false };
            }

            angebot.Verpflichtet = true;
            Fussballspieler spieler = angebot.Fussballspieler;
            spieler.TeamId = s.Club.UserId;
            s.Club.Team.Add(spieler);
            return new KaufeFussballspielerResponse { KaufeSuccessful = true, Fussballspieler = spieler };
        }

        /// <summary>
        /// A squad player leaves for the shared sale price; a Value of -1 says he can't be sold (not in the squad, in a
        /// training, or the last ones of a position that the Mannschaftsquartier requires).
        /// </summary>
        private static object Verkaufen(ServerState s, Guid id)
        {
            Fussballspieler spieler = s.Spieler(id);
            if (spieler == null || s.Club.Trainingsstate.GetAllFussballSpielerInSlots().Contains(id))
            {
                return new Resource(ServerState.Cash, -1);
            }

            Dictionary<Evmefen.Shared.Enums.Fussballspielerposition, int> minimum = s.DataPackage.MannschaftsquartierGebaeude.MinimumPositionLimit;
            int limit;
            if (minimum != null && minimum.TryGetValue(spieler.Position, out limit) && s.Club.Team.Count(x => x.Position == spieler.Position) <= limit)
            {
                return new Resource(ServerState.Cash, -1);
            }

            Resource price = TransfermarktCalculator.GetVerkaufPrice(spieler, s.DataPackage);
            if (price.Value <= 0)
            {
                return new Resource(ServerState.Cash, -1);
            }

            s.RemoveSpieler(spieler);
            s.Add(price.Type, price.Value);
            return price;
        }
    }
}
