// The game server's stand-in: /Training (start a training, let it run, boost it, collect or finish it for coins).
namespace Prilaza.Server
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Entities.Items;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.RestEntity;
    using Evmefen.Shared.UIEntities;

    public static class TrainingHandlers
    {
        public static void Register(Routes routes)
        {
            routes.Add<StartTrainingRequest>("/Training/StartTraining", StartTraining);
            routes.Add<AbholungTrainingRequest>("/Training/AbholenTraining", (s, r) => Abholen(s, r.GebaeudeInstanceId, r.SlotIndex, false));
            routes.Add<SofortBeendenTrainingRequest>("/Training/SofortBeenden", (s, r) => Abholen(s, r.GebaeudeInstanceId, r.SlotIndex, true));
            routes.Add<long>("/Training/BoostTraining", Boost);
        }

        /// <summary>
        /// Coins to finish now: per started minute left, within the Trainingskonfiguration's caps.
        /// </summary>
        public static int SofortBeendenPreis(ServerState s, TimeSpan rest)
        {
            Trainingskonfiguration konfiguration = s.DataPackage.Trainingskonfiguration;
            int minutes = (int)Math.Ceiling(rest.TotalSeconds / 60);
            int price = (int)Math.Ceiling(minutes * konfiguration.SofotBeendenKostenProMinute);
            return Math.Min(Math.Max(price, konfiguration.SofotBeendenKostenMinCap), konfiguration.SofotBeendenKostenMaxCap);
        }

        /// <summary>
        /// Time runs for the trainings as on the client: a boost makes its time count Booststaerke times.
        /// </summary>
        public static void Advance(ServerState s, TimeSpan passed)
        {
            foreach (TrainingsablaufGebaeude gebaeude in s.Club.Trainingsstate.TrainingGebaeude.Values)
            {
                TimeSpan real = passed;
                TrainingsablaufBoost boost = gebaeude.LastTrainingsablaufBoost;
                if (boost != null)
                {
                    TimeSpan boosted = passed < boost.BoostRestdauerForClient ? passed : boost.BoostRestdauerForClient;
                    real = TimeSpan.FromTicks((long)(boosted.Ticks * boost.Booststaerke)) + (passed - boosted);
                    boost.BoostRestdauerForClient -= boosted;
                    if (boost.BoostRestdauerForClient <= TimeSpan.Zero)
                    {
                        gebaeude.LastTrainingsablaufBoost = null;
                    }
                }

                foreach (Trainingsablauf training in gebaeude.RunningTrainings.Values.Where(x => x != null))
                {
                    training.RestdauerForClient = training.RestdauerForClient > real ? training.RestdauerForClient - real : TimeSpan.Zero;
                }
            }
        }

        /// <summary>
        /// Puts squad players who are free, strong and fresh enough into a free slot with a trainings item of the inventar.
        /// </summary>
        private static object StartTraining(ServerState s, StartTrainingRequest request)
        {
            TrainingsablaufGebaeude gebaeude;
            GebaeudeInstance instance = s.Instance(request.GebaeudeInstanceId);
            TrainingsItem item = s.DataPackage.TrainingsItem.FirstOrDefault(x => x.Id == request.TrainingsitemId);
            List<Guid> imTraining = s.Club.Trainingsstate.GetAllFussballSpielerInSlots();
            List<Fussballspieler> spieler = (request.Fussballspieler ?? new List<Guid>()).Select(s.Spieler).ToList();
            Trainingsablauf running;
            bool valid = instance != null && !instance.IsBaustelle && item != null && s.ItemCount(item.UniqueId) > 0
                && s.Club.Trainingsstate.TrainingGebaeude.TryGetValue(request.GebaeudeInstanceId, out gebaeude)
                && request.SlotIndex >= 0 && request.SlotIndex < gebaeude.SlotCount
                && !(gebaeude.RunningTrainings.TryGetValue(request.SlotIndex, out running) && running != null)
                && spieler.Count > 0 && (item.BeliebigePosition <= 0 || spieler.Count <= item.BeliebigePosition)
                && spieler.All(x => x != null && !imTraining.Contains(x.Id) && x.Spielerstaerke >= item.Mindestspielerstaerke && x.HasEnoughFrische(item.FrischeKosten));
            if (!valid)
            {
                return false;
            }

            s.Club.Inventar.RemoveItem(item.UniqueId);
            spieler.ForEach(x => x.ReduceFrische(-Math.Abs(item.FrischeKosten)));
            TimeSpan dauer = item.Dauer.ToTimeSpan();
            s.Club.Trainingsstate.TrainingGebaeude[request.GebaeudeInstanceId].RunningTrainings[request.SlotIndex] = new Trainingsablauf
            {
                Trainingsitem = item.Id,
                Fussballspieler = spieler.Select(x => x.Id).ToList(),
                StartZeitpunktInServerTimeZone = s.Now,
                Dauer = dauer,
                RestdauerForClient = dauer
            };
            return true;
        }

        /// <summary>
        /// A training that ran its time (or is finished now for coins) gives its effect to its players and frees the slot.
        /// </summary>
        private static object Abholen(ServerState s, long instanceId, int slotIndex, bool sofort)
        {
            TrainingsablaufGebaeude gebaeude;
            Trainingsablauf training = null;
            if (s.Club.Trainingsstate.TrainingGebaeude.TryGetValue(instanceId, out gebaeude))
            {
                gebaeude.RunningTrainings.TryGetValue(slotIndex, out training);
            }

            var invalid = new TrainingReward { IsValid = false, Content = new List<LootboxContent>() };
            if (training == null)
            {
                return invalid;
            }

            if (training.RestdauerForClient > TimeSpan.Zero && (!sofort || !s.Pay(new Resource(ServerState.Coins, SofortBeendenPreis(s, training.RestdauerForClient)))))
            {
                return invalid;
            }

            TrainingsItem item = s.DataPackage.TrainingsItem.FirstOrDefault(x => x.Id == training.Trainingsitem);
            foreach (Fussballspieler spieler in training.Fussballspieler.Select(s.Spieler).Where(x => x != null && item != null))
            {
                Wirkung(s, spieler, item);
            }

            gebaeude.RunningTrainings[slotIndex] = null;
            LootboxHandlers.IncreaseOeffnungsBedingungen(s, LootboxBedingung.Training, 1);
            var reward = new TrainingReward { IsValid = true, Content = new List<LootboxContent>() };
            if (item != null && item.Zufallseffekt != null && item.Zufallseffekt.Count > 0)
            {
                // the item's gift: its first random effect's lootbox, given to the club
                reward.Content.Add(s.Give(LootboxHandlers.OpenRef(s, item.Zufallseffekt[0])));
            }

            return reward;
        }

        private static void Wirkung(ServerState s, Fussballspieler spieler, TrainingsItem item)
        {
            switch (item.Typ)
            {
                case TrainingsitemTyp.Erholung:
                    spieler.AddFrische(item.Standardeffekt);
                    break;
                case TrainingsitemTyp.Konditionstraining:
                    spieler.MaximaleFrische += item.Standardeffekt;
                    break;
                case TrainingsitemTyp.Faehigkeitstraining:
                    long faehigkeit = item.Spielerfaehigkeit.Select(x => s.DataPackage.GetItem(x)).Where(x => x != null).Select(x => x.Id).FirstOrDefault();
                    spieler.AddFaehigkeitspunkte(faehigkeit, item.Standardeffekt, s.DataPackage.Spielerfaehigkeit.FirstOrDefault(x => x.Id == faehigkeit));
                    break;
                default:
                    spieler.AddTrainingspunkte(item.Standardeffekt, s.DataPackage.GetAufwertungEntry(spieler.Talent, spieler.Spielerstaerke));
                    break;
            }
        }

        /// <summary>
        /// A watched video speeds the building's trainings up for a while (BeschleunigungDauer, at most BeschleunigungMaxDauer).
        /// </summary>
        private static object Boost(ServerState s, long instanceId)
        {
            TrainingsablaufGebaeude gebaeude;
            if (!s.Club.Trainingsstate.TrainingGebaeude.TryGetValue(instanceId, out gebaeude))
            {
                return false;
            }

            Trainingskonfiguration konfiguration = s.DataPackage.Trainingskonfiguration;
            TimeSpan dauer = konfiguration.BeschleunigungDauer.ToTimeSpan();
            if (gebaeude.LastTrainingsablaufBoost == null)
            {
                gebaeude.LastTrainingsablaufBoost = new TrainingsablaufBoost
                {
                    StartZeitpunktInServerTimeZone = s.Now,
                    Boostdauer = dauer,
                    BoostRestdauerForClient = dauer,
                    Booststaerke = konfiguration.BeschleunigungMultiplikator
                };
            }
            else
            {
                TimeSpan max = konfiguration.BeschleunigungMaxDauer.ToTimeSpan();
                TimeSpan rest = gebaeude.LastTrainingsablaufBoost.BoostRestdauerForClient + dauer;
                gebaeude.LastTrainingsablaufBoost.BoostRestdauerForClient = rest > max ? max : rest;
            }

            return true;
        }
    }
}
