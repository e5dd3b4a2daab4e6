// The game server's stand-in: /Gebaeude (the grounds: build, finish, claim, move, upgrade, item unlocks).
namespace Prilaza.Server
{
    using System;
    using System.Linq;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.RestEntity;

    public static class GebaeudeHandlers
    {
        public static void Register(Routes routes)
        {
            routes.Add<BauenGebaeudeRequest>("/Gebaeude/BauenGebaeude", Bauen);
            routes.Add<string>("/Gebaeude/FreischaltenBaumenuGebaeude", FreischaltenBaumenu);
            routes.Add<long>("/Gebaeude/FreischaltenVereinsgelaendeGebaeude", ClaimBaustelle);
            routes.Add<SofortBeendenBaustelleRequest>("/Gebaeude/SofortFertigstellen", SofortFertigstellen);
            routes.Add<long>("/Gebaeude/AufwertenGebaeude", Aufwerten);
            routes.Add<VerschiebenGebauedeRequest>("/Gebaeude/VerschiebeGebaeude", (s, r) =>
                s.Club.Vereinsgelaende.Verschieben(r.GebaeudeInstanceId, r.NewPosition, s.DataPackage.Vereinsgelaende));
            routes.Add<ClaimItemFreischaltungRequest>("/Gebaeude/ClaimItemFreischaltung", ClaimItemFreischaltung);
        }

        /// <summary>
        /// Places a construction site of an unlocked build-menu entry on free ground and takes the BauEntry's cost;
        /// the answer is the new instance id, -1 if it can't be built.
        /// </summary>
        private static object Bauen(ServerState s, BauenGebaeudeRequest request)
        {
            Gebaeude gebaeude = s.Gebaeude(request.GebaeudeUniqueId);
            if (gebaeude == null || !s.Club.AvailableBaumenuGebaeude.Contains(gebaeude.UniqueId))
            {
                return -1L;
            }

            int count = s.Club.GebaeudeInstances.Values.Count(x => x.UniqueId == gebaeude.UniqueId);
            BauEntry bauEntry = gebaeude.GetBauEntry(count);
            long instanceId = s.NewInstanceId();
            var entry = new MapEntry { InstanceId = instanceId, SouthWestCell = request.BauPosition, Size = gebaeude.Size };
            if (bauEntry == null || bauEntry.VorbedinungClublevel > s.Clublevel || !s.Club.Vereinsgelaende.IsFree(entry, s.DataPackage.Vereinsgelaende)
                || !s.Pay(bauEntry.Cost))
            {
                return -1L;
            }

            s.Club.Vereinsgelaende.AddMapEntry(entry);
            s.Club.GebaeudeInstances[instanceId] = new GebaeudeInstance
            {
                UniqueId = gebaeude.UniqueId,
                GebaeudeStufe = 1,
                IsBaustelle = gebaeude.Bauzeit.ToTimeSpan() > TimeSpan.Zero,
                StartBauzeit = s.Now,
                ElapsedBauzeitForClient = TimeSpan.Zero
            };

            BauEntry next = gebaeude.GetBauEntry(count + 1);
            if (next == null || next.VorbedinungClublevel > s.Clublevel)
            {
                s.Club.AvailableBaumenuGebaeude.Remove(gebaeude.UniqueId);
            }

            if (!s.Club.GebaeudeInstances[instanceId].IsBaustelle)
            {
                Fertig(s, instanceId);
            }

            return instanceId;
        }

        private static object FreischaltenBaumenu(ServerState s, string uniqueId)
        {
            Gebaeude gebaeude = s.Gebaeude(uniqueId);
            if (gebaeude == null)
            {
                return false;
            }

            BauEntry bauEntry = gebaeude.GetBauEntry(s.Club.GebaeudeInstances.Values.Count(x => x.UniqueId == uniqueId));
            if (bauEntry == null || bauEntry.VorbedinungClublevel > s.Clublevel)
            {
                return false;
            }

            if (!s.Club.AvailableBaumenuGebaeude.Contains(uniqueId))
            {
                s.Club.AvailableBaumenuGebaeude.Add(uniqueId);
            }

            return true;
        }

        public static TimeSpan RemainingBauzeit(ServerState s, GebaeudeInstance instance)
        {
            TimeSpan rest = instance.StartBauzeit + s.Gebaeude(instance.UniqueId).Bauzeit.ToTimeSpan() - s.Now;
            return rest > TimeSpan.Zero ? rest : TimeSpan.Zero;
        }

        /// <summary>
        /// A construction site whose time is up becomes the building.
        /// </summary>
        private static object ClaimBaustelle(ServerState s, long instanceId)
        {
            GebaeudeInstance instance = s.Instance(instanceId);
            if (instance == null || !instance.IsBaustelle || RemainingBauzeit(s, instance) > TimeSpan.Zero)
            {
                return false;
            }

            Fertig(s, instanceId);
            return true;
        }

        /// <summary>
        /// Finishes a construction site now for coins, priced by the time left as trainings are.
        /// </summary>
        private static object SofortFertigstellen(ServerState s, SofortBeendenBaustelleRequest request)
        {
            GebaeudeInstance instance = s.Instance(request.GebaeudeInstanceId);
            if (instance == null || !instance.IsBaustelle)
            {
                return false;
            }

            TimeSpan rest = RemainingBauzeit(s, instance);
            int price = rest > TimeSpan.Zero ? TrainingHandlers.SofortBeendenPreis(s, rest) : 0;
            if (!s.Pay(new Resource(ServerState.Coins, price)))
            {
                return false;
            }

            Fertig(s, request.GebaeudeInstanceId);
            return true;
        }

        private static void Fertig(ServerState s, long instanceId)
        {
            GebaeudeInstance instance = s.Instance(instanceId);
            Gebaeude gebaeude = s.Gebaeude(instance.UniqueId);
            BauEntry bauEntry = gebaeude.GetBauEntry(s.Club.GebaeudeInstances.Values.Count(x => x.UniqueId == instance.UniqueId) - 1);
            instance.IsBaustelle = false;
            instance.ElapsedBauzeitForClient = gebaeude.Bauzeit.ToTimeSpan();
            s.Club.FamePunkte += bauEntry == null ? 0 : bauEntry.ClublevelBelohnung;
            ReachStufe(s, instanceId);
        }

        /// <summary>
        /// The next GebaeudeStufe (index = the current level: the first renovates a level-0 building for a resource,
        /// the others take intermediate items), if its precondition holds; the club earns its fame.
        /// </summary>
        private static object Aufwerten(ServerState s, long instanceId)
        {
            GebaeudeInstance instance = s.Instance(instanceId);
            Gebaeude gebaeude = instance == null ? null : s.Gebaeude(instance.UniqueId);
            if (gebaeude == null || instance.IsBaustelle || instance.GebaeudeStufe >= gebaeude.GebaeudeStufen.Count)
            {
                return false;
            }

            GebaeudeAufwertungEntry stufe = gebaeude.GebaeudeStufen[instance.GebaeudeStufe];
            bool vorbedingung = stufe.VorbedinungTyp == GebaeudeAufwertenVorbedinungTyp.Gebaeude
                ? s.Club.GebaeudeInstances.Values.Any(x => x.UniqueId == stufe.VorbedinungGebaeude.UniqueId && x.GebaeudeStufe >= stufe.VorbedinungGebaeude.Stufe)
                : s.Clublevel >= stufe.VorbedinungClublevel;
            bool paid = vorbedingung && (stufe.KostenTyp == GebaeudeAufwertungKostenTyp.Items ? s.TakeItems(stufe.KostenItems) : s.Pay(stufe.KostenResource));
            if (!paid)
            {
                return false;
            }

            instance.GebaeudeStufe++;
            s.Club.FamePunkte += stufe.BelohungClublevelPunkte;
            ReachStufe(s, instanceId);
            return true;
        }

        /// <summary>
        /// What a building's level gives: training slots, a lootbox that charges, items to unlock.
        /// </summary>
        private static void ReachStufe(ServerState s, long instanceId)
        {
            GebaeudeInstance instance = s.Instance(instanceId);
            Gebaeude gebaeude = s.Gebaeude(instance.UniqueId);
            int stufe = instance.GebaeudeStufe;
            if (stufe < 1)
            {
                return;
            }

            var training = gebaeude as TrainingsGebaeude;
            if (training != null && training.SlotFreischaltenListe.Count > 0)
            {
                if (!s.Club.Trainingsstate.TrainingGebaeude.ContainsKey(instanceId))
                {
                    s.Club.Trainingsstate.TrainingGebaeude[instanceId] = new TrainingsablaufGebaeude();
                }

                s.Club.Trainingsstate.TrainingGebaeude[instanceId].SlotCount = training.SlotFreischaltenListe[Math.Min(stufe, training.SlotFreischaltenListe.Count) - 1];
            }

            Lootbox lootbox = LootboxHandlers.LootboxOf(s, instanceId);
            if (lootbox != null && !s.Club.LootboxStates.States.ContainsKey(instanceId))
            {
                s.Club.LootboxStates.AddLootboxState(instanceId, lootbox, s.Now);
            }

            var itemGebaeude = gebaeude as ItemGebaeude;
            if (itemGebaeude != null)
            {
                s.Club.ItemFreischaltung.AddFreischaltung(itemGebaeude, stufe, s.DataPackage);
            }
        }

        /// <summary>
        /// Takes an item that an item building unlocked into the inventar.
        /// </summary>
        private static object ClaimItemFreischaltung(ServerState s, ClaimItemFreischaltungRequest request)
        {
            var items = s.Club.ItemFreischaltung.GebaeudeToItems;
            if (!items.ContainsKey(request.ItemGebaeudeId) || !items[request.ItemGebaeudeId].Remove(request.ItemUniqueId))
            {
                return false;
            }

            s.Club.Inventar.AddItemWithAmount(request.ItemUniqueId, 1);
            return true;
        }
    }
}
