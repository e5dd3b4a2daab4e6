/*
 * Keeps the client-side model of training buildings: which training runs in which slot, how much
 * time is left, and any active speed boost for each building. Building data lives in a static
 * cache keyed by building instance id; SetCache loads it and starts a once-per-second countdown
 * that runs ProcessTick. Each tick shortens the remaining times, applies the boost multiplier, and
 * publishes updates. It also publishes a building state change whenever a building moves between
 * idle, running, boosted and finished. Start, finish-now, collect and boost calls each queue a
 * server command, and the cache changes only inside that command's callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Evmefen.Framework.Platform;
using Evmefen.Prilaza.Commands.Training;
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Items;
using Evmefen.Prilaza.Network.Commands.Training;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.UIEntities;
using UnityEngine;

namespace Evmefen.Prilaza.Domain.Repositories
{
    /// <summary>
    /// Also reads training items from the inventory through its base class, so GetItems only
    /// returns items the player holds in positive quantity.
    /// </summary>
    public class TrainingsRepository : BaseItemInventarStackRepository<TrainingsItem>, ITrainingsRepository
    {
        /// <summary>
        /// Drives ProcessTick. It is stopped and restarted each time SetCache replaces the cache.
        /// </summary>
        private static readonly ICountdownCallback CountdownCallback = IoC.Get<ICountdownCallback>();
        /// <summary>
        /// Static, so every instance of this repository shares the same building data. Maps
        /// building instance id to that building's slots and its last boost.
        /// </summary>
        private static readonly Cache<Dictionary<long, TrainingsablaufGebaeude>> Cache = new Cache<Dictionary<long, TrainingsablaufGebaeude>>();
        /// <summary>
        /// State of each building as of the previous tick. ProcessTick compares against it to
        /// publish only real changes. It starts empty, so until a baseline is set, no building's
        /// change is published.
        /// </summary>
        private static Dictionary<long, TrainingsgebaeudeState> gebaeudeState = new Dictionary<long, TrainingsgebaeudeState>();

        /// <summary>
        /// Gives the base class the inventory lookup and the data-package lookup for training
        /// items.
        /// </summary>
        public TrainingsRepository() : base(IoC.Get<IInventarRepository>().GetAllTrainingItems, IoC.Get<IDataPackageRepository>().GetAllTrainingItems)
        {
        }

        /// <summary>
        /// Builds the reward shown to the player from the training's item. It takes the item's
        /// first random effect, turns its id into a lootbox reference, loads that lootbox by name,
        /// and pairs it with the first reward content. The caller must ensure reward.Content is not
        /// empty; both callers in this class check Count &gt; 0 first.
        /// </summary>
        public static LootboxContentWrapper GetLootboxContentForTrainingReward(TrainingReward reward, Trainingsablauf trainingsablauf)
        {
            var dataPackageRepository = IoC.Get<IDataPackageRepository>();
            var trainingsItem = dataPackageRepository.GetTrainingsItem(trainingsablauf.Trainingsitem);
            var zufallseffekt = trainingsItem.Zufallseffekt[0];
            var lootboxId = ItemHelper.GetId(zufallseffekt);
            var lootboxRef = dataPackageRepository.GetLootboxRef(lootboxId);
            var lootbox = dataPackageRepository.GetLootbox(lootboxRef.LootboxName);
            var wrapperBuilder = new LootboxContentBuilder();
            wrapperBuilder.Lootbox = lootbox;
            wrapperBuilder.LootboxContent = reward.Content[0];

            return LootboxContentWrapper.CreateInstance(wrapperBuilder);
        }

        /// <summary>
        /// Converts the remaining time into a coin price: whole minutes rounded up, times the cost
        /// per minute, rounded up again, then clamped to the min and max caps. Example: 90 s gives
        /// 1.5 min, which rounds to 2; at 0.7 per minute that is ceil(1.4) = 2, then clamped. A
        /// remaining time of zero or less gives 0 minutes, so the price becomes the minimum cap.
        /// </summary>
        public static int GetSofortBeendenPrice(Trainingskonfiguration trainingsconfig, TimeSpan restTime)
        {
            // With no configuration there is nothing to price, so finishing now costs nothing.
            if (trainingsconfig == null)
            {
                return 0;
            }

            var restTimeMinutes = Convert.ToInt32(Math.Ceiling(restTime.TotalSeconds / 60));
            var price = Mathf.CeilToInt(restTimeMinutes * trainingsconfig.SofotBeendenKostenProMinute);
            price = Mathf.Clamp(price, trainingsconfig.SofotBeendenKostenMinCap, trainingsconfig.SofotBeendenKostenMaxCap);
            return price;
        }

        /// <summary>
        /// Looks the item up in the full data package, not the inventory, so it works for items the
        /// player no longer owns. Returns null for an unknown id.
        /// </summary>
        public TrainingsitemWrapper GetItem(long itemId)
        {
            var trainingsItem = IoC.Get<IDataPackageRepository>().GetTrainingsItems().FirstOrDefault(x => x.Id == itemId);
            if (trainingsItem == null)
            {
                return null;
            }

            var wrapperBuilder = new TrainingsitemWrapperBuilder();
            wrapperBuilder.Trainingsitem = trainingsItem;

            return TrainingsitemWrapper.CreateInstance(wrapperBuilder);
        }

        /// <summary>
        /// Only standard-training items count here. Other allowed types are ignored even if the
        /// player has some.
        /// </summary>
        public bool HasAnyItemsForTraining(long gebaeudeId)
        {
            var items = GetItems(gebaeudeId);

            return items.ContainsKey(TrainingsitemTyp.Standardtraining) && items[TrainingsitemTyp.Standardtraining].Count > 0;
        }

        /// <summary>
        /// Groups the player's owned training items by type, limited to the types this building
        /// allows. Every allowed type gets a key, even when its list is empty, and owned items of
        /// other types are left out.
        /// </summary>
        public Dictionary<TrainingsitemTyp, List<TrainingsitemWrapper>> GetItems(long gebaeudeId)
        {
            var dataPackageRepository = IoC.Get<IDataPackageRepository>();

            var inventarItems = GetAllItemInventarStacks();
            var itemList = inventarItems.Where(x => x.Count > 0).ToList();
            var items = itemList.ConvertAll(x => x.SpezificItem);

            var trainingsGebaeude = dataPackageRepository.GetTrainingsGebaeude(gebaeudeId);

            var itemDictionary = new Dictionary<TrainingsitemTyp, List<TrainingsitemWrapper>>();

            // One builder serves every wrapper: it is refilled with the item just before each
            // CreateInstance call.
            var wrapperBuilder = new TrainingsitemWrapperBuilder();
            foreach (var itemTyp in trainingsGebaeude.AllowedTraining)
            {
                TrainingsitemWrapper Wrapper(TrainingsItem x)
                {
                    wrapperBuilder.Trainingsitem = x;
                    return TrainingsitemWrapper.CreateInstance(wrapperBuilder);
                }

                // Add throws if AllowedTraining lists the same type twice.
                itemDictionary.Add(itemTyp, items.Where(x => x.Typ == itemTyp).Select(Wrapper).ToList());
            }

            return itemDictionary;
        }

        /// <summary>
        /// Same filtering as the building overload, for a single type with no building restriction.
        /// </summary>
        public List<TrainingsitemWrapper> GetItems(TrainingsitemTyp itemTyp)
        {
            var inventarItems = GetAllItemInventarStacks();
            var itemList = inventarItems.Where(x => x.Count > 0).ToList();
            var items = itemList.ConvertAll(x => x.SpezificItem);

            var wrapperBuilder = new TrainingsitemWrapperBuilder();
            return items.Where(x => x.Typ == itemTyp).Select(x =>
            {
                wrapperBuilder.Trainingsitem = x;
                return TrainingsitemWrapper.CreateInstance(wrapperBuilder);
            }).ToList();
        }

        public List<TrainingsitemTyp> GetAllowedTrainings(long gebaeudeId)
        {
            var dataPackageRepository = IoC.Get<IDataPackageRepository>();
            var trainingsGebaeude = dataPackageRepository.GetTrainingsGebaeude(gebaeudeId);
            return trainingsGebaeude.AllowedTraining;
        }

        public Dictionary<long, TrainingsablaufGebaeude> Get()
        {
            return Cache.Data;
        }

        /// <summary>
        /// The old repeating countdown must be stopped before the data is swapped. Otherwise ticks
        /// could run against the new data on top of the fresh one-second timer started below.
        /// </summary>
        public void SetCache(Dictionary<long, TrainingsablaufGebaeude> newCache)
        {
            CountdownCallback.StopRepeat();
            CountdownCallback.Cancel();

            Cache.Data = newCache;

            CountdownCallback.StartAndRepeat(1f, ProcessTick);
        }

        /// <summary>
        /// Recomputes every building's state, saves it as the baseline that ProcessTick diffs
        /// against, and returns the states merged with each building's general state.
        /// </summary>
        public TrainingStateWrapper GetGebaeudeStatesAndSetCacheForGebaeudeStates()
        {
            gebaeudeState = GetCurrentGebaeudeState();
            var mapResult = new Dictionary<long, TrainingStateModel>();

            foreach (var state in gebaeudeState)
            {
                var gebaeudeId = state.Key;
                var gebaeudeWrapper = IoC.Get<IGebaeudeRepository>().GetGebaeudeWrapper(gebaeudeId);
                mapResult.Add(state.Key, new TrainingStateModel
                {
                    BuildingId = gebaeudeId,
                    State = ToTrainingGebaeudeState(state.Value, gebaeudeWrapper.GeneralGebaeudeState),
                    UniqueId = gebaeudeWrapper.UniqueId
                });
            }

            return new TrainingStateWrapper(mapResult);
        }

        /// <summary>
        /// A building with no configured slots never has a free slot. A building missing from the
        /// cache has nothing running, so any slot counts as free. Otherwise, null entries are empty
        /// slots. Example: 3 slots, entries {0: training, 1: null, 2: training} gives 2 running, so
        /// 3 &gt; 2 is true.
        /// </summary>
        public bool IsAnySlotFreeInBuilding(long gebaeudeInstaceId)
        {
            var totalSlots = IoC.Get<IGebaeudeRepository>().GetTrainingSlotCount(gebaeudeInstaceId);
            if (totalSlots == 0)
            {
                return false;
            }

            var runningTrainings = GetRunningTrainings(gebaeudeInstaceId);
            if (runningTrainings == null && totalSlots > 0)
            {
                return true;
            }

            var runningTrainingsCount = runningTrainings.Sum(entry => entry.Value == null ? 0 : 1);
            return totalSlots > runningTrainingsCount;
        }

        /// <summary>
        /// Scans slots 0 to slot count minus 1; a missing or null entry counts as free. If every
        /// slot is taken, or the count is zero, it falls back to 0.
        /// </summary>
        public int GetNextFreeSlotInBuilding(long buildingInstanceId)
        {
            var totalSlots = IoC.Get<IGebaeudeRepository>().GetTrainingSlotCount(buildingInstanceId);

            for (var i = 0; i < totalSlots; i++)
            {
                var trainingsablauf = GetTrainingsablauf(buildingInstanceId, i);
                if (trainingsablauf == null)
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// If a player is listed in more than one running training, the first training found in
        /// cache order is kept for that player.
        /// </summary>
        public Dictionary<Guid, Trainingsablauf> GetAllFussballspielerTrainingsablaufMapping()
        {
            var trainings = GetAllRunningTrainings();
            var result = new Dictionary<Guid, Trainingsablauf>();
            foreach (var training in trainings)
            {
                foreach (var fussballspieler in training.Fussballspieler)
                {
                    if (result.ContainsKey(fussballspieler))
                    {
                        continue;
                    }

                    result.Add(fussballspieler, training);
                }
            }

            return result;
        }

        /// <summary>
        /// Collects the non-null trainings from every cached building into one flat list.
        /// </summary>
        public List<Trainingsablauf> GetAllRunningTrainings()
        {
            var result = new List<Trainingsablauf>();
            foreach (var entry in Cache.Data)
            {
                result.AddRange(entry.Value.RunningTrainings.Where(x => x.Value != null).Select(x => x.Value));
            }

            return result;
        }

        /// <summary>
        /// Returns the live slot dictionary from the cache, not a copy, or null if the building is
        /// not cached.
        /// </summary>
        public Dictionary<long, Trainingsablauf> GetRunningTrainings(long gebaeudeInstanceId)
        {
            if (!Cache.Data.ContainsKey(gebaeudeInstanceId))
            {
                return null;
            }

            return Cache.Data[gebaeudeInstanceId].RunningTrainings;
        }

        /// <summary>
        /// Players that the main repository no longer knows are resolved through the career-end
        /// repository, so each id in the training still yields an entry.
        /// </summary>
        public List<FussballspielerCandidate> GetAllFussballspieler(long gebaeudeId, long slotId)
        {
            var trainingsablauf = GetTrainingsablauf(gebaeudeId, slotId);
            if (trainingsablauf == null)
            {
                return new List<FussballspielerCandidate>();
            }

            var fussballspielerRepository = IoC.Get<IFussballspielerRepository>();
            var karriereEndeRepository = IoC.Get<IKarriereEndeRepository>();

            var fussballspieler = new List<FussballspielerCandidate>();
            foreach (var id in trainingsablauf.Fussballspieler)
            {
                var player = fussballspielerRepository.GetCandidate(id);
                if (player == null)
                {
                    fussballspieler.Add(karriereEndeRepository.EnsurePlayer(id));
                    continue;
                }

                fussballspieler.Add(player);
            }

            return fussballspieler;
        }

        public TrainingsitemWrapper GetTrainingsitem(long gebaeudeId, long slotId)
        {
            var trainingsablauf = GetTrainingsablauf(gebaeudeId, slotId);
            if (trainingsablauf == null)
            {
                return null;
            }

            return GetItem(trainingsablauf.Trainingsitem);
        }

        /// <summary>
        /// Null both when the building is not cached and when it has no active boost.
        /// </summary>
        public TrainingsablaufBoost GetBoost(long gebaeudeId)
        {
            if (!Cache.Data.ContainsKey(gebaeudeId))
            {
                return null;
            }

            return Cache.Data[gebaeudeId].LastTrainingsablaufBoost;
        }

        /// <summary>
        /// Queues the start command; the cache is only updated once the server answers.
        /// </summary>
        public void StartTraining(StartTrainingRequest request, Action<TrainingsablaufWrapper> callback)
        {
            var command = new StartTrainingCommand(request, isSuccessful =>
            {
                // The building entry and slot key are created before checking success. This
                // guarantees the lookup just before the callback finds a key, which holds null if
                // the start failed on an empty slot.
                if (!Cache.Data.ContainsKey(request.GebaeudeInstanceId))
                {
                    Cache.Data.Add(request.GebaeudeInstanceId, new TrainingsablaufGebaeude());
                }

                if (!Cache.Data[request.GebaeudeInstanceId].RunningTrainings.ContainsKey(request.SlotIndex))
                {
                    Cache.Data[request.GebaeudeInstanceId].RunningTrainings.Add(request.SlotIndex, null);
                }

                if (isSuccessful)
                {
                    // The server does not return the training, so the client builds its own
                    // estimate: the full item duration as remaining time and the current UTC time
                    // as the start.
                    var trainingsitem = IoC.Get<IDataPackageRepository>().GetTrainingsItem(request.TrainingsitemId);
                    var restdauer = trainingsitem.Dauer.ToTimeSpan();
                    Cache.Data[request.GebaeudeInstanceId].RunningTrainings[request.SlotIndex] = new Trainingsablauf
                    {
                        Boosts = new List<TrainingsablaufBoost>(),
                        Dauer = restdauer,
                        Fussballspieler = request.Fussballspieler,
                        RestdauerForClient = restdauer,
                        StartZeitpunktInServerTimeZone = DateTime.UtcNow,
                        Trainingsidentifier = Guid.NewGuid(),
                        Trainingsitem = request.TrainingsitemId
                    };

                    // The used item is taken out of the inventory, and each player loses freshness
                    // by the absolute value of the item's cost.
                    Remove(EntityType.TrainingsItem, request.TrainingsitemId);

                    var frischeKosten = Math.Abs(trainingsitem.FrischeKosten);

                    if (frischeKosten > 0)
                    {
                        var fussballspielerRepository = IoC.Get<IFussballspielerRepository>();
                        foreach (var fussballspieler in request.Fussballspieler)
                        {
                            fussballspielerRepository.ReduceFrische(fussballspieler, frischeKosten);
                        }
                    }

                    IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.TrainingSlotStarted, new TrainingStartedTrackingProperties(trainingsitem).Init()));
                }
                else
                {
                    IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
                }

                // On failure this is whatever the slot held before, usually null, so the callback
                // may get a wrapper around null.
                var trainingsablauf = Cache.Data[request.GebaeudeInstanceId].RunningTrainings[request.SlotIndex];
                callback(new TrainingsablaufWrapper(trainingsablauf));
            });

            IoC.Get<ICommandPipeline>().Add(command);
        }

        /// <summary>
        /// Searches every cached building for a slot holding this training id. If none matches,
        /// FirstOrDefault yields a default pair, so the result is 0.
        /// </summary>
        public long GetGebaeudeInstanceId(Guid trainingsidentifier)
        {
            return Cache.Data.FirstOrDefault(x =>
            {
                if (x.Value == null)
                {
                    return false;
                }

                var runningTrainings = x.Value.RunningTrainings;
                if (runningTrainings == null)
                {
                    return false;
                }

                return runningTrainings.Any(y => y.Value != null && y.Value.Trainingsidentifier == trainingsidentifier);
            }).Key;
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException if the building is not cached.
        /// Returns -1 when no slot holds this training id.
        /// </summary>
        public long GetSlotIndex(long gebaeudeInstanceId, Guid trainingsidentifier)
        {
            var gebaeudeEntry = Cache.Data[gebaeudeInstanceId];

            foreach (var entry in gebaeudeEntry.RunningTrainings)
            {
                if (entry.Value != null && entry.Value.Trainingsidentifier == trainingsidentifier)
                {
                    return entry.Key;
                }
            }

            return -1;
        }

        /// <summary>
        /// The slot's training is read and captured before the command. This keeps it available in
        /// the callback after the slot is cleared, for tracking and for building the reward.
        /// </summary>
        public void SofortBeenden(long gebaeudeInstanceId, int slotId, Action<LootboxContentWrapper> callback)
        {
            var trainingsablauf = GetRunningTrainings(gebaeudeInstanceId)[slotId];
            // The price comes from the client's own countdown and is sent as a guess. On success,
            // exactly this amount is deducted locally.
            var price = GetSofortBeendenPrice(trainingsablauf.RestdauerForClient);
            var request = new SofortBeendenTrainingRequest
            {
                ClientPaymentGuess = price,
                GebaeudeInstanceId = gebaeudeInstanceId,
                SlotIndex = slotId
            };
            
            var command = new SofortBeendenTrainingCommand(request, reward =>
            {
                if (reward != null && reward.IsValid)
                {
                    var resourcesRepository = IoC.Get<IResourcesRepository>();
                    resourcesRepository.Reduce(ResourceType.PrilazaCoins, request.ClientPaymentGuess);

                    var difference = IoC.Get<ITime>().GetNow().Subtract(trainingsablauf.StartZeitpunktInServerTimeZone);
                    var trainingFinishedProperties = new TrainingFinishedTrackingProperties(reward, trainingsablauf, request.ClientPaymentGuess, difference, true);
                    IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.TrainingSlotFinished, trainingFinishedProperties.Init()));
                    ITrackingProperties resourcesTrackingProperties = new ResourcesTrackingProperties(resourcesRepository.Get(ResourceType.PrilazaCoins), "-" + request.ClientPaymentGuess, "FinishImmediatelyTraining");
                    IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.CoinsSpent, resourcesTrackingProperties.Init()));

                    foreach (var content in reward.Content)
                    {
                        // Turns off lootbox tracking before each content is processed. Training
                        // rewards are reported through the training-finished event above.
                        LootboxTrackingProperties.DontTrackAnything = true;
                        IoC.Get<ILootboxRepository>().ProcessLootboxContent(content);
                    }

                    // The slot is freed by setting null rather than removing the key, so the slot
                    // stays known to the slot-scanning methods.
                    Cache.Data[request.GebaeudeInstanceId].RunningTrainings[request.SlotIndex] = null;
                    IoC.Get<ILootboxRepository>().IncreaseOeffnungsBedingungen(LootboxBedingung.Training, 1);

                    if (reward.Content.Count > 0)
                    {
                        var content = GetLootboxContentForTrainingReward(reward, trainingsablauf);
                        callback(content);
                    }
                    else
                    {
                        callback(null);
                    }
                }
                else
                {
                    IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
                }
            });

            IoC.Get<ICommandPipeline>().Add(command);
        }

        /// <summary>
        /// Collects a training that has finished normally. Unlike SofortBeenden, nothing is paid,
        /// and the tracking event records 0 cost and a non-immediate finish.
        /// </summary>
        public void AbholenTraining(AbholungTrainingRequest request, Action<LootboxContentWrapper> callback)
        {
            var command = new AbholenTrainingCommand(request, reward =>
            {
                if (reward.IsValid)
                {
                    // Must be read before the slot is cleared a few lines below; after that the
                    // entry is null.
                    var trainingsablauf = GetRunningTrainings(request.GebaeudeInstanceId)[request.SlotIndex];

                    var difference = IoC.Get<ITime>().GetNow().Subtract(trainingsablauf.StartZeitpunktInServerTimeZone);
                    IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.TrainingSlotFinished, new TrainingFinishedTrackingProperties(reward, trainingsablauf, 0, difference, false).Init()));

                    foreach (var content in reward.Content)
                    {
                        LootboxTrackingProperties.DontTrackAnything = true;
                        IoC.Get<ILootboxRepository>().ProcessLootboxContent(content);
                    }

                    Cache.Data[request.GebaeudeInstanceId].RunningTrainings[request.SlotIndex] = null;
                    IoC.Get<ILootboxRepository>().IncreaseOeffnungsBedingungen(LootboxBedingung.Training, 1);

                    if (reward.Content.Count > 0)
                    {
                        var content = GetLootboxContentForTrainingReward(reward, trainingsablauf);
                        callback(content);
                    }
                    else
                    {
                        callback(null);
                    }
                }
                else
                {
                    IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
                }
            });

            IoC.Get<ICommandPipeline>().Add(command);
        }

        /// <summary>
        /// Extends or starts the building's boost once the server confirms. On failure the callback
        /// gets null after the error notification.
        /// </summary>
        public void BoostTraining(long gebaeudeId, Action<TrainingsablaufBoost> callback)
        {
            var addBoostBuilder = new BoostTrainingCommand(gebaeudeId, isSuccessful =>
            {
                if (isSuccessful)
                {
                    IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.TrainingTimeShortened));

                    var trainingsablaufBoost = AddBoost(gebaeudeId);
                    callback(trainingsablaufBoost);
                    return;
                }

                IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
                callback(null);
            });

            IoC.Get<ICommandPipeline>().Add(addBoostBuilder);
        }

        /// <summary>
        /// Applies one training item's standard effect to a player, falling back to career-ended
        /// players. Item types not listed in the switch have no effect.
        /// </summary>
        public void GiveReward(Guid fussballspielerId, TrainingsitemWrapper trainingsItem)
        {
            var fussballspieler = EnsurePlayer(fussballspielerId);
            if (fussballspieler == null)
            {
                Debug.LogWarning("Giving reward not possible, Player not found");
                return;
            }

            switch (trainingsItem.Entity.Typ)
            {
                case TrainingsitemTyp.Standardtraining:
                    IoC.Get<IFussballspielerRepository>().RaiseTp(fussballspieler, trainingsItem.Entity.Standardeffekt);
                    break;
                case TrainingsitemTyp.Faehigkeitstraining:
                    IoC.Get<IFussballspielerRepository>().RaiseFaehigkeitspunkte(fussballspieler, trainingsItem.Faehigkeit.Id, trainingsItem.Entity.Standardeffekt);
                    break;
                case TrainingsitemTyp.Konditionstraining:
                    IoC.Get<IFussballspielerRepository>().RaiseMaxFrische(fussballspieler, trainingsItem.Entity.Standardeffekt);
                    break;
                case TrainingsitemTyp.Erholung:
                    IoC.Get<IFussballspielerRepository>().RaiseFrische(fussballspieler, trainingsItem.Entity.Standardeffekt);
                    break;
            }
        }

        /// <summary>
        /// Uses the current training configuration from the data package for the static pricing
        /// overload.
        /// </summary>
        public int GetSofortBeendenPrice(TimeSpan restTime)
        {
            var trainingsconfig = IoC.Get<IDataPackageRepository>().GetTrainingskonfiguration();
            return GetSofortBeendenPrice(trainingsconfig, restTime);
        }

        /// <summary>
        /// Registers a building only once. Its starting slot count is the first entry of its type's
        /// unlock list; the type is found from the instance id through the building repository.
        /// </summary>
        public void AddTrainingGebaeude(long gebaeudeInstanceId)
        {
            if (Cache.Data.ContainsKey(gebaeudeInstanceId))
            {
                return;
            }

            Cache.Data.Add(gebaeudeInstanceId, new TrainingsablaufGebaeude
            {
                RunningTrainings = new Dictionary<long, Trainingsablauf>(),
                SlotCount = IoC.Get<IDataPackageRepository>().GetTrainingsGebaeude(IoC.Get<IGebaeudeRepository>().GetGebaeudeIdByGebaeudeInstanceId(gebaeudeInstanceId)).SlotFreischaltenListe[0], 
                LastTrainingsablaufBoost = null
            });
        }

        /// <summary>
        /// Every cached building starts as Idle. Each non-null training then sets Running, or
        /// Boosted if the building has a boost. A training with no time left sets Finished and
        /// stops the loop, so any finished training makes the whole building Finished.
        /// </summary>
        private Dictionary<long, TrainingsgebaeudeState> GetCurrentGebaeudeState()
        {
            var result = new Dictionary<long, TrainingsgebaeudeState>();
            foreach (var entry in Cache.Data)
            {
                var gebaeudeId = entry.Key;
                result.Add(gebaeudeId, TrainingsgebaeudeState.Idle);

                foreach (var training in entry.Value.RunningTrainings.Values)
                {
                    if (training == null)
                    {
                        continue;
                    }

                    if (training.RestdauerForClient.TotalSeconds <= 0)
                    {
                        result[gebaeudeId] = TrainingsgebaeudeState.Finished;
                        break;
                    }

                    result[gebaeudeId] = GetBoost(gebaeudeId) == null ? TrainingsgebaeudeState.Running : TrainingsgebaeudeState.Boosted;
                }
            }

            return result;
        }

        /// <summary>
        /// Called once per second with the elapsed time. A boost scales elapsed time by the data
        /// package's boost multiplier, but only for the part of the tick the boost still covers.
        /// </summary>
        private void ProcessTick(TimeSpan timepassed)
        {
            foreach (var entry in Cache.Data)
            {
                var gebaeude = entry.Value;
                var realTimepassed = timepassed;
                if (gebaeude.LastTrainingsablaufBoost != null)
                {
                    // The boost ends inside this tick, so only the remaining boost time is scaled
                    // and the rest counts normally. Example: multiplier 2, tick 1 s, 0.5 s of
                    // boost left gives 0.5*2 + 0.5 = 1.5 s.
                    if (timepassed > gebaeude.LastTrainingsablaufBoost.BoostRestdauerForClient)
                    {
                        var boostRestDauerForClient = gebaeude.LastTrainingsablaufBoost.BoostRestdauerForClient;
                        realTimepassed = TimeSpan.FromTicks((long) ((long) boostRestDauerForClient.Ticks * IoC.Get<IDataPackageRepository>().GetTrainingBoostMultiplier()));
                        realTimepassed += timepassed - gebaeude.LastTrainingsablaufBoost.BoostRestdauerForClient;
                    }
                    else
                    {
                        // The whole tick is boosted. Example: multiplier 2 and a 1 s tick remove 2
                        // s from each training.
                        realTimepassed = TimeSpan.FromTicks((long) ((long) timepassed.Ticks * IoC.Get<IDataPackageRepository>().GetTrainingBoostMultiplier()));
                    }

                    // The boost itself counts down in real time, not boosted time.
                    gebaeude.LastTrainingsablaufBoost.BoostRestdauerForClient = gebaeude.LastTrainingsablaufBoost.BoostRestdauerForClient.Subtract(timepassed);

                    // The boost is dropped once one second or less remains, so its final second is
                    // not applied as boosted.
                    if (gebaeude.LastTrainingsablaufBoost.BoostRestdauerForClient.TotalSeconds <= 1)
                    {
                        gebaeude.LastTrainingsablaufBoost = null;
                    }
                }

                foreach (var trainingsablauf in gebaeude.RunningTrainings.Values)
                {
                    if (trainingsablauf == null)
                    {
                        continue;
                    }

                    // Remaining time can go below zero, and zero or below is what marks a training
                    // as Finished.
                    trainingsablauf.RestdauerForClient = trainingsablauf.RestdauerForClient.Subtract(realTimepassed);
                    IoC.Get<IPublishSubscribe>().Publish(new TrainingsablaufWrapper(trainingsablauf));
                }

                // Published for each building, even with no boost, in which case the wrapper
                // carries null.
                IoC.Get<IPublishSubscribe>().Publish(new TrainingsablaufBoostWrapper(gebaeude.LastTrainingsablaufBoost, entry.Key));
            }

            var newGebaeudeState = GetCurrentGebaeudeState();
            foreach (var newState in newGebaeudeState)
            {
                // Buildings that were not in the previous baseline get no change event this tick.
                // They are included from the next tick, since the baseline is replaced below.
                if (!gebaeudeState.ContainsKey(newState.Key))
                {
                    continue;
                }

                var oldState = gebaeudeState[newState.Key];
                if (oldState != newState.Value)
                {
                    var buildingId = newState.Key;
                    var uniqueId = IoC.Get<IGebaeudeRepository>().GetGebaeudeUniqueId(buildingId);
                    var gebaeude = IoC.Get<IGebaeudeRepository>().GetGebaeudeWrapper(buildingId);
                    IoC.Get<IPublishSubscribe>().Publish(new TrainingStateModel()
                    {
                        BuildingId = buildingId,
                        State = ToTrainingGebaeudeState(newState.Value, gebaeude.GeneralGebaeudeState),
                        UniqueId = uniqueId
                    });
                }
            }

            gebaeudeState = newGebaeudeState;
        }

        /// <summary>
        /// Creates a new boost with the configured duration and multiplier. If a boost is already
        /// running, only its remaining time is extended, capped at the maximum duration. Example:
        /// 10 min duration, 4 min left, 12 min cap gives 14, which is cut to 12. Extending does not
        /// change the stored Boostdauer or Booststaerke.
        /// </summary>
        private TrainingsablaufBoost AddBoost(long gebaeudeId)
        {
            var trainingskonfiguration = IoC.Get<IDataPackageRepository>().GetTrainingskonfiguration();

            if (!Cache.Data.ContainsKey(gebaeudeId))
            {
                Cache.Data.Add(gebaeudeId, new TrainingsablaufGebaeude());
            }

            var boostdauer = trainingskonfiguration.BeschleunigungDauer.ToTimeSpan();
            if (Cache.Data[gebaeudeId].LastTrainingsablaufBoost == null)
            {
                Cache.Data[gebaeudeId].LastTrainingsablaufBoost = new TrainingsablaufBoost
                {
                    BoostRestdauerForClient = boostdauer,
                    Boostdauer = boostdauer,
                    BoostId = Guid.NewGuid(),
                    Booststaerke = trainingskonfiguration.BeschleunigungMultiplikator,
                    StartZeitpunktInServerTimeZone = DateTime.UtcNow
                };
            }
            else
            {
                Cache.Data[gebaeudeId].LastTrainingsablaufBoost.BoostRestdauerForClient = Cache.Data[gebaeudeId].LastTrainingsablaufBoost.BoostRestdauerForClient.Add(boostdauer);

                var maxdauer = trainingskonfiguration.BeschleunigungMaxDauer.ToTimeSpan();
                if (Cache.Data[gebaeudeId].LastTrainingsablaufBoost.BoostRestdauerForClient > maxdauer)
                {
                    Cache.Data[gebaeudeId].LastTrainingsablaufBoost.BoostRestdauerForClient = maxdauer;
                }
            }

            var wrapper = new TrainingsablaufBoostWrapper(Cache.Data[gebaeudeId].LastTrainingsablaufBoost, gebaeudeId);
            IoC.Get<IPublishSubscribe>().Publish(wrapper);
            
            return Cache.Data[gebaeudeId].LastTrainingsablaufBoost;
        }

        /// <summary>
        /// Null when the building is not cached, the slot key is missing, or the slot is empty.
        /// </summary>
        private Trainingsablauf GetTrainingsablauf(long gebaeudeId, long slotId)
        {
            var gebaeudeEntry = GetRunningTrainings(gebaeudeId);
            if (gebaeudeEntry == null)
            {
                return null;
            }

            if (!gebaeudeEntry.ContainsKey(slotId))
            {
                return null;
            }

            return gebaeudeEntry[slotId];
        }

        /// <summary>
        /// Falls back to the career-end repository and unwraps its entity. Returns null only when
        /// neither repository knows the id.
        /// </summary>
        private Fussballspieler EnsurePlayer(Guid fussballspielerId)
        {
            var fussballspieler = IoC.Get<IFussballspielerRepository>().Get(fussballspielerId);
            if (fussballspieler == null)
            {
                var weiterarbeit = IoC.Get<IKarriereEndeRepository>().EnsurePlayer(fussballspielerId);
                if (weiterarbeit == null)
                {
                    return null;
                }

                fussballspieler = weiterarbeit.Entity;
            }

            return fussballspieler;
        }

        /// <summary>
        /// Adds Inactive to the activity state with a bitwise OR when the building is renovatable,
        /// so the running, boosted or finished state is kept alongside it. Other general states
        /// leave it unchanged.
        /// </summary>
        private TrainingsgebaeudeState ToTrainingGebaeudeState(TrainingsgebaeudeState state, GeneralGebaeudeState gebaeudeState)
        {
            switch (gebaeudeState)
            {
                case GeneralGebaeudeState.Renovierbar:
                    state |= TrainingsgebaeudeState.Inactive;
                    break;
                case GeneralGebaeudeState.Builded:
                    break;
                case GeneralGebaeudeState.OnBuilding:
                    break;
                case GeneralGebaeudeState.Upgradable:
                    break;
            }

            return state;
        }
    }
}
