/*
 * Keeps the player's placed building instances in a static cache keyed by instance id and answers
 * questions about them by joining each cached instance with static building data, resources, club
 * level and inventory into a GebaeudeWrapper that is rebuilt on every call. SetCache loads the
 * whole dictionary and starts construction countdowns, and AddGebaeude inserts new entries and
 * starts their countdowns. Upgrades, claims and instant finishes are sent through the command
 * pipeline, and only on success does the callback change the cache, take resources or items, tell
 * the training, lootbox and item-unlock repositories, and publish events. Most methods read
 * Cache.Data directly, so they rely on it holding the dictionary set by SetCache or extended by
 * AddGebaeude.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.Transfermarkt;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Prilaza.Presentation.Features;
using Evmefen.Prilaza.Presentation.Features.Aufwerten;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Tooling;

namespace Evmefen.Prilaza.Domain.Repositories.Features
{
  public class GebaeudeRepository : IGebaeudeRepository
  {
    /// <summary>
    /// Feature id of the tactics school, combined with GebaeudeTyp.Feature by
    /// GebaeudeHelper.BuildUniqueId to find its instance when counting tactic slots.
    /// </summary>
    private const long TaktikschuleGebaeudeId = 2;
    /// <summary>
    /// Static, so every repository object shares one cache. Keys are building instance ids, and
    /// values hold the unique id, level, start time and construction-site flag. SetCache stores the
    /// caller's dictionary reference itself, so both sides see the same dictionary.
    /// </summary>
    private static readonly Cache<Dictionary<long, GebaeudeInstance>> Cache = new Cache<Dictionary<long, GebaeudeInstance>>();

    /// <summary>
    /// Resolved from IoC on every access rather than stored, so each countdown start goes to
    /// whatever ICountdownCallback is registered at that moment.
    /// </summary>
    public ICountdownCallback Countdown
    {
      get
      {
        return IoC.Get<ICountdownCallback>();
      }
    }

    /// <summary>
    /// An unknown instance id yields an empty string, which GetGebaeudeWrapper treats as "no
    /// building" and answers with null.
    /// </summary>
    public string GetGebaeudeUniqueId(long gebaeudeInstanceId)
    {
      if (Cache.Data.ContainsKey(gebaeudeInstanceId))
      {
        return Cache.Data[gebaeudeInstanceId].UniqueId;
      }

      return string.Empty;
    }

    /// <summary>
    /// The unique id carries both the building type and its id, which GebaeudeHelper decodes. Each
    /// type reads its own table in the data package. The market building is fetched without the id,
    /// and a type not listed falls through to null.
    /// </summary>
    public Gebaeude GetGebaeude(string uniqueId)
    {
      long id = GebaeudeHelper.GetId(uniqueId);

      switch (GebaeudeHelper.GetType(uniqueId))
      {
        case GebaeudeTyp.Item:
          return IoC.Get<IDataPackageRepository>().GetItemGebaeude(id);
        case GebaeudeTyp.Training:
          return IoC.Get<IDataPackageRepository>().GetTrainingsGebaeude(id);
        case GebaeudeTyp.Lootbox:
          return IoC.Get<IDataPackageRepository>().GetLootboxGebaeude(id);
        case GebaeudeTyp.Deko:
          return IoC.Get<IDataPackageRepository>().GetDekoGebaeude(id);
        case GebaeudeTyp.Feature:
          return IoC.Get<IDataPackageRepository>().GetFeatureGebaeude(id);
        case GebaeudeTyp.Transfermarkt:
          return IoC.Get<IDataPackageRepository>().GetTransfermarktGebaeude();
      }

      return null;
    }

    /// <summary>
    /// Returns null when the instance id is not cached or its static building is missing, so
    /// callers have to handle null. Otherwise it passes the full cache dictionary, current
    /// resources, club level and the maxed-out flag to a new wrapper, then works out whether an
    /// upgrade is possible from the item costs.
    /// </summary>
    public GebaeudeWrapper GetGebaeudeWrapper(long gebaeudeInstanceId)
    {
      string uniqueId = GetGebaeudeUniqueId(gebaeudeInstanceId);

      if (string.IsNullOrEmpty(uniqueId))
      {
        return null;
      }

      Gebaeude gebaeude = GetGebaeude(uniqueId);

      if (gebaeude == null)
      {
        return null;
      }

      List<Gebaeude> allGebaeude = IoC.Get<IDataPackageRepository>().GetAllGebaeude();
      int coins = IoC.Get<IResourcesRepository>().Get(ResourceType.PrilazaCoins);
      int gems = IoC.Get<IResourcesRepository>().Get(ResourceType.PrilazaCoins);
      int clublevel = IoC.Get<IClublevelRepository>().Get();
      bool isBuildingMaxedOut = IsBuildingMaxedOut(gebaeudeInstanceId);

      GebaeudeWrapper gebaeudeWrapper = new GebaeudeWrapper(gebaeude, gebaeudeInstanceId, Cache.Data, coins, gems, allGebaeude, clublevel, isBuildingMaxedOut);
      List<AufwertenCostSlotModel> costSlots = GetAufwertenCosts(gebaeudeWrapper);
      bool costsRequirementsMet = AllAufwertenCostsRequirementsMet(costSlots);
      // A building at max level can never be upgraded. Below that, every cost slot must be
      // covered: needing 3 of an item with 2 in the inventory makes this false.
      gebaeudeWrapper.CanAufwerten = gebaeudeWrapper.IsBuildingMaxLevel ? false : costsRequirementsMet;

      return gebaeudeWrapper;
    }

    /// <summary>
    /// Gathers everything an upgrade view needs for one instance: the wrapper, item costs,
    /// next-level rewards, lootbox state, gained training slots, tactic slots, training type and
    /// market values.
    /// </summary>
    public AufwertenModel GetAufwertenModel(long gebaeudeInstanceId)
    {
      AufwertenModel model = new AufwertenModel();
      model.Wrapper = GetGebaeudeWrapper(gebaeudeInstanceId);
      model.AufwertenCosts = GetAufwertenCosts(model.Wrapper);

      // RewardGebaeudeStufeItems index 0 belongs to level 1, so indexing with the current level
      // picks the entry of the next level. For example, level 2 reads index 2, which holds the
      // level 3 rewards. At the last level the index is out of range and the reward stays unset.
      if (model.Wrapper.Entity.GebaeudeTyp == GebaeudeTyp.Item)
      {
        RewardItemEntity rewardItemEntity = GetRewardItemEntity(gebaeudeInstanceId);
        if (model.Wrapper.CurrentGebaeudeLevel < rewardItemEntity.RewardGebaeudeStufeItems.Count)
        {
          model.RewardGebaeudeStufeItem = rewardItemEntity.RewardGebaeudeStufeItems[model.Wrapper.CurrentGebaeudeLevel];
        }
      }

      model.AufwertenCostsMet = AllAufwertenCostsRequirementsMet(model.AufwertenCosts);
      model.LootboxStateWrapper = IoC.Get<ILootboxRepository>().GetLootboxStateWrapper(gebaeudeInstanceId, false);
      // Slots gained by upgrading: the next level's slot count minus the current one. If the list
      // is [1,2,4] and the building is at level 2, this gives 4 - 2 = 2.
      model.TrainingsSlots = GetNextTrainingSlotCount(gebaeudeInstanceId) - GetTrainingSlotCount(gebaeudeInstanceId);
      // Both counts depend only on the tactics school's level, not on the building shown, and are
      // 0 when no tactics school instance exists.
      model.DefensivTaktikSlots = GetTaktikSlotCountForTaktikschuleStufe(IoC.Get<IDataPackageRepository>().GetDefensivTaktikSlots());
      model.OffensivTaktikSlots = GetTaktikSlotCountForTaktikschuleStufe(IoC.Get<IDataPackageRepository>().GetOffensivTaktikSlots());

      if (model.Wrapper.Entity.GebaeudeTyp == GebaeudeTyp.Training)
      {
        List<TrainingsitemTyp> types = IoC.Get<ITrainingsRepository>().GetAllowedTrainings(model.Wrapper.Entity.Id);
        // Only the first allowed training type is shown, and UNKNOWN is used when the list is null
        // or empty.
        model.TrainingType = (types != null && types.Count > 0) ? types[0] : TrainingsitemTyp.UNKNOWN;
      }

      // These market values are filled for every building type, using this building's current
      // level.
      TransfermarktAngeboteWrapper transfermarktAngeboteWrapper = IoC.Get<ITransfermarktRepository>().GetAngeboteWrapper();
      model.NewPlayerSlots = transfermarktAngeboteWrapper.GetAmountNewSlots(model.Wrapper.CurrentGebaeudeLevel);
      model.MaxStaerkeBonus = transfermarktAngeboteWrapper.GetMaxStaerkeBonusForStufe(model.Wrapper.CurrentGebaeudeLevel);

      return model;
    }

    /// <summary>
    /// Replaces the cache with the backend's dictionary. Start times are passed through Normalize
    /// before SetupBaustellenTimer runs, because that method builds wrappers from these same
    /// instance objects to compute remaining build time.
    /// </summary>
    public void SetCache(Dictionary<long, GebaeudeInstance> gebaeudeInstances)
    {
      Cache.Data = gebaeudeInstances;

      foreach (var gebaeudeInstance in gebaeudeInstances)
      {
        gebaeudeInstance.Value.StartBauzeit = IoC.Get<IBackendDeltaTimeRepository>().Normalize(gebaeudeInstance.Value.StartBauzeit);
      }

      SetupBaustellenTimer();
    }

    /// <summary>
    /// A new instance starts at level 1 and its start time is now in UTC. It is a construction site
    /// only when the building's Bauzeit is above zero. Dictionary.Add throws if the instance id is
    /// already cached.
    /// </summary>
    public void AddGebaeude(long instanceId, Gebaeude gebaeude)
    {
      GebaeudeInstance gebaeudeInstance = new GebaeudeInstance
      {
        UniqueId = gebaeude.UniqueId,
        GebaeudeStufe = 1,
        IsBaustelle = gebaeude.Bauzeit.ToTimeSpan().TotalSeconds > 0,
        StartBauzeit = DateTime.UtcNow,
        ElapsedBauzeitForClient = TimeSpan.Zero
      };

      Cache.Data.Add(instanceId, gebaeudeInstance);

      // Add must try to update the build menu as well
      IoC.Get<IBuildMenuRepository>().UpdateCache(gebaeude, GetInstanceCount(gebaeude.UniqueId));

      // Buildings with no build time are finished at once and need no countdown.
      if (!gebaeudeInstance.IsBaustelle)
      {
        return;
      }

      // Build time is read again from static data through the unique id instead of from the passed
      // building.
      double seconds = GetGebaeude(gebaeude.UniqueId).Bauzeit.ToTimeSpan().TotalSeconds;

      // When the countdown ends, the wrapper is rebuilt from the cache at that moment, so
      // subscribers see the instance's state at the time it fires, not at the time it was added.
      Countdown.Start(seconds, () =>
      {
        GebaeudeWrapper gebaeudeWrapper = GetGebaeudeWrapper(instanceId);
        GebaeudeRepositoryEventsPayload payload =
          new GebaeudeRepositoryEventsPayload(GebaeudeRepositoryEvents.GebaeudeFertiggestelltNichtAbgeholt,
            gebaeudeWrapper);
        IoC.Get<IPublishSubscribe>().Publish(payload);
      });
    }

    /// <summary>
    /// Runs the upgrade on the server first. On failure the caller gets false and an HTTP error
    /// event is raised, and nothing local changes. On success the wrapper is built before the level
    /// is increased, so the resource and item requirements it returns are those of the current
    /// level.
    /// </summary>
    public void GebaeudeAufwerten(long instanceId, Action<bool> callback)
    {
      IoC.Get<ICommandPipeline>()
        .Add(new GebaeudeAufwertenCommand(instanceId, isSuccessful =>
        {
          if (!isSuccessful)
          {
            callback(false);
            IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
            return;
          }

          GebaeudeWrapper gebaeudeWrapper = GetGebaeudeWrapper(instanceId);
          Resource requiredResource = gebaeudeWrapper.GetRequiredResourceForAufwertung();

          if (requiredResource != null)
          {
            // Takes the resource locally after the server has agreed, then tracks the new balance
            // together with the negative amount spent.
            IoC.Get<IResourcesRepository>().Reduce(requiredResource.Type, requiredResource.Value);

            ITrackingProperties properties =
              new ResourcesTrackingProperties(
                IoC.Get<IResourcesRepository>().Get(requiredResource.Type),
                "-" + requiredResource.Value, "BuildingUpgraded").Init();

            // Any resource other than coins is tracked as a gem spend.
            TrackingEvents amplitudeEvent = requiredResource.Type == ResourceType.PrilazaCoins
              ? TrackingEvents.CoinsSpent
              : TrackingEvents.GemsSpent;
            IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(
              new AmplitudeEvent(amplitudeEvent, properties));
          }

          Dictionary<string, int> requiredItems = gebaeudeWrapper.GetRequiredItemsForAufwertung();

          if (requiredItems != null)
          {
            // Each entry is an item unique id with a count, and one Remove call is made per unit.
            // For example, {item: 3} removes three zwischen items of that id.
            foreach (var itemWithCount in requiredItems)
            {
              for (int i = 0; i < itemWithCount.Value; i++)
              {
                IoC.Get<IInventarRepository>().Remove(EntityType.ZwischenItem, ItemHelper.GetId(itemWithCount.Key));
              }
            }
          }

          switch (gebaeudeWrapper.Entity.GebaeudeTyp)
          {
            case GebaeudeTyp.Training:
              IoC.Get<ITrainingsRepository>().AddTrainingGebaeude(instanceId);
              break;
            case GebaeudeTyp.Lootbox:
              IoC.Get<ILootboxRepository>().AddLootbox(instanceId);
              break;
            case GebaeudeTyp.Item:
              ItemGebaeude itemGebaeude = IoC.Get<IDataPackageRepository>().GetItemGebaeude(gebaeudeWrapper.Entity.Id);
              // This second wrapper is also built before the increment below, so
              // CurrentGebaeudeLevel + 1 is the level being reached and its items are unlocked.
              GebaeudeWrapper wrapper = GetGebaeudeWrapper(instanceId);
              int nextStufe = wrapper.CurrentGebaeudeLevel + 1;
              IoC.Get<IItemFreischaltungRepository>().AddFreischaltung(itemGebaeude, nextStufe);
              break;
          }

          IoC.Get<IGebaeudeStufenRepository>().AddUpgradableBuilding(gebaeudeWrapper);
          // The callback runs before the level is increased at the next steps, so code inside it
          // that reads the cache still sees the old level.
          callback(true);
          IoC.Get<IClublevelRepository>().AddFame(gebaeudeWrapper.GetClublevelPunktReward());
          // Increases the level in place in the shared cache, so every wrapper built after this
          // sees the new level.
          Cache.Data[instanceId].GebaeudeStufe++;

          IoC.Get<IEventSystem>()
            .Notify(new VereinsgelaendeEventPayload(instanceId, gebaeudeWrapper.Entity.GebaeudeTyp, VereinsgelaendeEvents.UpdateBuildingView));

          IoC.Get<IPublishSubscribe>().Publish(new GebaeudeRepositoryEventsPayload(GebaeudeRepositoryEvents.GebaeudeAbgeholt, gebaeudeWrapper));
        }));
    }

    /// <summary>
    /// Decodes the static building id from the cached unique id of the instance.
    /// </summary>
    public long GetGebaeudeIdByGebaeudeInstanceId(long gebaeudeInstanceId)
    {
      return GebaeudeHelper.GetId(GetGebaeudeUniqueId(gebaeudeInstanceId));
    }

    /// <summary>
    /// Builds one RewardGebaeudeStufeItem per entry of ItemGebaeude.Items, in order, so list index
    /// i describes level i + 1. Each item string is decoded into an id and a type. Training items
    /// and offensive or defensive tactic items are looked up in their own repositories, and other
    /// item types are skipped. Each result is tagged with its unlock state for that level. The
    /// wrapper is taken through IoC.Get&lt;IGebaeudeRepository&gt; rather than through this object.
    /// </summary>
    public RewardItemEntity GetRewardItemEntity(long gebaeudeInstanceId)
    {
      RewardItemEntity rewardItemEntity = new RewardItemEntity();
      IGebaeudeRepository gebaeudeRepository = IoC.Get<IGebaeudeRepository>();
      GebaeudeWrapper gebaeudeWrapper = gebaeudeRepository.GetGebaeudeWrapper(gebaeudeInstanceId);
      IDataPackageRepository packageRepository = IoC.Get<IDataPackageRepository>();
      ItemGebaeude itemGebaeude = packageRepository.GetItemGebaeude(gebaeudeWrapper.Entity.Id);
      ItemFreischaltungWrapper itemFreischaltungWrapper = IoC.Get<IItemFreischaltungRepository>().GetItemFreischaltungWrapper();

      for (int stufeIndex = 0; stufeIndex < itemGebaeude.Items.Count; stufeIndex++)
      {
        List<string> items = itemGebaeude.Items[stufeIndex];
        RewardGebaeudeStufeItem stufeItem = new RewardGebaeudeStufeItem();

        foreach (string unsafeItem in items)
        {
          long entityId = ItemHelper.GetId(unsafeItem);
          EntityType itemType = ItemHelper.GetItemType(unsafeItem);
          IItemRewardWrapper itemRewardWrapper = null;

          switch (itemType)
          {
            case EntityType.TrainingsItem:
              TrainingsitemWrapper trainingWrapper = IoC.Get<ITrainingsRepository>().GetItem(entityId);
              TrainingsitemRewardWrapper trainingRewardItem = new TrainingsitemRewardWrapper(trainingWrapper);
              itemRewardWrapper = trainingRewardItem;

              // A reward wrapper whose lookup returned null is left out of the level's list, but
              // it still gets a state set below because itemRewardWrapper was assigned.
              if (trainingWrapper != null)
              {
                stufeItem.TrainingsitemRewardWrappers.Add(trainingRewardItem);
              }
              break;
            case EntityType.TaktikItemOffensiv:
              TaktikItemWrapper offensiveTaktikItemWrapper = IoC.Get<IOffensivTaktikSlotRepository>().GetTaktikItemWrapper(entityId);
              TaktikItemRewardWrapper stufeOffensiveTaktikItem = new TaktikItemRewardWrapper(offensiveTaktikItemWrapper);
              itemRewardWrapper = stufeOffensiveTaktikItem;

              if (offensiveTaktikItemWrapper != null)
              {
                stufeItem.TaktikItemRewardWrappers.Add(stufeOffensiveTaktikItem);
              }
              break;
            case EntityType.TaktikItemDefensiv:
              TaktikItemWrapper defensiveTaktikItemWrapper = IoC.Get<IDefensivTaktikSlotRepository>().GetTaktikItemWrapper(entityId);
              TaktikItemRewardWrapper stufeDefensiveTaktikItem = new TaktikItemRewardWrapper(defensiveTaktikItemWrapper);
              itemRewardWrapper = stufeDefensiveTaktikItem;

              if (defensiveTaktikItemWrapper != null)
              {
                stufeItem.TaktikItemRewardWrappers.Add(stufeDefensiveTaktikItem);
              }
              break;
          }

          if (itemRewardWrapper != null)
          {
            itemRewardWrapper.ItemFreischaltungState = GetItemFreischaltungState(unsafeItem, gebaeudeWrapper, stufeIndex, itemFreischaltungWrapper);
          }
        }

        rewardItemEntity.RewardGebaeudeStufeItems.Add(stufeItem);
      }

      return rewardItemEntity;
    }

    /// <summary>
    /// Slot count at the current level. The instance must be cached, because both the wrapper and
    /// the cache lookup need it.
    /// </summary>
    public int GetTrainingSlotCount(long gebaeudeInstanceId)
    {
      return GetTrainingSlotCountForStufe(gebaeudeInstanceId, GetGebaeudeWrapper(gebaeudeInstanceId).CurrentGebaeudeLevel);
    }

    /// <summary>
    /// Slot count one level above the current one. Past the last configured level, the last list
    /// entry is used.
    /// </summary>
    public int GetNextTrainingSlotCount(long gebaeudeInstanceId)
    {
      return GetTrainingSlotCountForStufe(gebaeudeInstanceId, GetGebaeudeWrapper(gebaeudeInstanceId).CurrentGebaeudeLevel + 1);
    }

    /// <summary>
    /// Takes a static building id, not an instance id, and returns an empty string when no training
    /// building has that id.
    /// </summary>
    public string GetTrainingsGebaeudeName(long gebaeudeId)
    {
      TrainingsGebaeude trainingsGebaeude = IoC.Get<IDataPackageRepository>().GetTrainingsGebaeude(gebaeudeId);

      if (trainingsGebaeude == null)
      {
        return string.Empty;
      }

      return trainingsGebaeude.Name;
    }

    /// <summary>
    /// Has no null handling: an unknown instance or missing static data is not caught here.
    /// </summary>
    public string GetGebaeudeName(long gebaeudeInstanceId)
    {
      return GetGebaeude(GetGebaeudeUniqueId(gebaeudeInstanceId)).Name;
    }

    /// <summary>
    /// Answers false for an unknown id, a null cache entry or a building missing from the data
    /// package. Otherwise the building is maxed out once its level reaches the number of configured
    /// levels: with 3 levels, level 3 gives true.
    /// </summary>
    public bool IsBuildingMaxedOut(long gebaeudeInstanceId)
    {
      if (!Cache.Data.ContainsKey(gebaeudeInstanceId))
      {
        return false;
      }

      GebaeudeInstance instance = Cache.Data[gebaeudeInstanceId];

      if (instance == null)
      {
        return false;
      }

      Gebaeude gebaeude = IoC.Get<IDataPackageRepository>().GetAllGebaeude().FirstOrDefault(x => x.UniqueId == instance.UniqueId);

      if (gebaeude == null)
      {
        return false;
      }

      return instance.GebaeudeStufe >= gebaeude.GebaeudeStufen.Count;
    }

    /// <summary>
    /// Compares unique ids exactly and case-sensitively, unlike the Is...InBau and build-state
    /// checks below, which ignore case.
    /// </summary>
    public int GetInstanceCount(string uniqueId)
    {
      return Cache.Data.Values.Count(x => x.UniqueId == uniqueId);
    }

    /// <summary>
    /// Returns the first lootbox building whose lootbox has the given condition, in dictionary
    /// enumeration order, or -1 when none matches.
    /// </summary>
    public long GetSerieGebaeudeInstanceId(LootboxBedingung bedingung)
    {
      List<GebaeudeWrapper> lootboxGebaeudeInstances = GetLootboxGebaeudeInstances();

      foreach (var instance in lootboxGebaeudeInstances)
      {
        LootboxStateWrapper lootbox = IoC.Get<ILootboxRepository>().GetLootboxStateWrapper(instance.GebaeudeInstanceId, false);
        if (lootbox != null && lootbox.LootboxBedingung == bedingung)
        {
          return instance.GebaeudeInstanceId;
        }
      }

      return -1;
    }

    public bool IsGebaeudeRenoviert(long gebaeudeInstanceId)
    {
      GebaeudeWrapper gebaeude = GetGebaeudeWrapper(gebaeudeInstanceId);
      return gebaeude != null && gebaeude.IsFreigeschaltet();
    }

    /// <summary>
    /// On success it clears the construction flag on the instance returned by the wrapper, tracks
    /// the activation, grants rewards and registers the building through AfterBaustelleClaimed,
    /// then passes the wrapper to the callback. On failure only the error event is raised and the
    /// callback is never called.
    /// </summary>
    public void ClaimBaustelle(long gebaeudeInstanceId, Action<GebaeudeWrapper> callback)
    {
      IoC.Get<ICommandPipeline>().Add(new ClaimBaustelleCommand(gebaeudeInstanceId, result =>
      {
        if (result)
        {
          GebaeudeWrapper gebaeude = GetGebaeudeWrapper(gebaeudeInstanceId);
          gebaeude.GetCurrentGebaeudeInstance().IsBaustelle = false;
          IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.BuildingsystemBuildingActivated));
          AfterBaustelleClaimed(gebaeude);
          callback(gebaeude);
        }
        else
        {
          IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
        }
      }));
    }

    /// <summary>
    /// The coin cost is computed once before sending. The same value goes to the server as the
    /// client's guess and is the amount taken locally on success, so the local deduction matches
    /// what was sent even if time passes meanwhile. On failure the callback is not called.
    /// </summary>
    public void BaustelleFertigstellen(long gebaeudeInstanceId, Action callback)
    {
      var coinGuess = GetSofortFertigstellenCosts(gebaeudeInstanceId);
      SofortBeendenBaustelleRequest request = new SofortBeendenBaustelleRequest
      {
        ClientPaymentGuess = coinGuess,
        GebaeudeInstanceId = gebaeudeInstanceId
      };

      IoC.Get<ICommandPipeline>()
        .Add(new BaustelleSofortFertigstellenCommand(request, result =>
        {
          if (!result)
          {
            IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
            return;
          }

          // After the flag is cleared and coins are taken, AfterBaustelleClaimed runs the same
          // reward and registration steps as a normal claim.
          GebaeudeWrapper gebaeude = GetGebaeudeWrapper(gebaeudeInstanceId);
          gebaeude.GetCurrentGebaeudeInstance().IsBaustelle = false;
          IoC.Get<IResourcesRepository>().Reduce(ResourceType.PrilazaCoins, coinGuess);
          AfterBaustelleClaimed(gebaeude);

          ITrackingProperties properties = new ResourcesTrackingProperties(
            IoC.Get<IResourcesRepository>().Get(ResourceType.PrilazaCoins),
            "-" + coinGuess, "BuildingFinishImmediately").Init();

          IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.CoinsSpent, properties));

          IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(
            new AmplitudeEvent(TrackingEvents.BuildingsystemBuildingInstafinished,
              new BuildingInstafinishedTrackingProperties(gebaeude.Entity, coinGuess).Init())
          );

          callback();
        }));
    }

    /// <summary>
    /// Returns the cached instance object itself, so changes to it change the cache, or null when
    /// the id is unknown.
    /// </summary>
    public GebaeudeInstance GetGebaeudeInstance(long gebaeudeInstanceId)
    {
      if (Cache.Data.ContainsKey(gebaeudeInstanceId))
      {
        return Cache.Data[gebaeudeInstanceId];
      }

      return null;
    }

    /// <summary>
    /// Includes every instance still flagged as a construction site, both those still building and
    /// those finished but not yet claimed.
    /// </summary>
    public Dictionary<long, GebaeudeWrapper> GetCurrentBaustellenStates()
    {
      Dictionary<long, GebaeudeWrapper> result = new Dictionary<long, GebaeudeWrapper>();

      foreach (var instance in Cache.Data)
      {
        if (instance.Value.IsBaustelle)
        {
          result.Add(instance.Key, GetGebaeudeWrapper(instance.Key));
        }
      }
      return result;
    }

    /// <summary>
    /// Only the first instance of the building found in enumeration order decides the answer, even
    /// if other instances of the same building are in a different state.
    /// </summary>
    public bool IsGebaeudeInBau(string uniqueId)
    {
      foreach (var instance in Cache.Data)
      {
        if (instance.Value.UniqueId.Equals(uniqueId, StringComparison.OrdinalIgnoreCase))
        {
          return GetGebaeudeWrapper(instance.Key).IsGebaeudeUnderConstruction;
        }
      }
      return false;
    }

    public bool IsAnyGebaeudeInBau()
    {
      foreach (var instance in Cache.Data)
      {
        if (instance.Value.IsBaustelle && GetGebaeudeWrapper(instance.Key).IsGebaeudeUnderConstruction)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Looks only at instances of this building that are still construction sites, and the first
    /// one found decides.
    /// </summary>
    public bool IsGebaeudeBuildedAndNotClaimed(string uniqueId)
    {
      foreach (KeyValuePair<long, GebaeudeInstance> instance in Cache.Data)
      {
        bool isInstanceOfGebaeude = instance.Value.UniqueId.Equals(uniqueId, StringComparison.OrdinalIgnoreCase);
        if (isInstanceOfGebaeude && instance.Value.IsBaustelle)
        {
          return GetGebaeudeWrapper(instance.Key).IsBuildedButNotClaimed;
        }
      }
      return false;
    }

    public bool IsAnyGebaeudeBuildedAndNotClaimed()
    {
      foreach (var instance in Cache.Data)
      {
        if (instance.Value.IsBaustelle && GetGebaeudeWrapper(instance.Key).IsBuildedButNotClaimed)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// True as soon as any instance of the building is no longer a construction site.
    /// </summary>
    public bool IsGebaeudeBuildComplete(string uniqueId)
    {
      foreach (var instance in Cache.Data)
      {
        bool isInstanceOfGebaeude = instance.Value.UniqueId.Equals(uniqueId, StringComparison.OrdinalIgnoreCase);
        if (isInstanceOfGebaeude && !instance.Value.IsBaustelle)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Remaining time is StartBauzeit plus the building's Bauzeit minus now. For example, a
    /// 120-minute build started 90 minutes ago leaves 30 minutes, which the training repository's
    /// instant-finish price table turns into coins. Unknown ids and builds with no time left cost
    /// 0.
    /// </summary>
    public int GetSofortFertigstellenCosts(long gebaeudeInstanceId)
    {
      if (!Cache.Data.ContainsKey(gebaeudeInstanceId))
      {
        return 0;
      }

      var instance = Cache.Data[gebaeudeInstanceId];
      var gebaeude = GetGebaeude(instance.UniqueId);
      var baufertigkeit = instance.StartBauzeit + gebaeude.Bauzeit.ToTimeSpan();
      var remainingTime = baufertigkeit - DateTime.UtcNow;
      if (remainingTime.TotalSeconds <= 0)
      {
        return 0;
      }

      var cost = IoC.Get<ITrainingsRepository>().GetSofortBeendenPrice(remainingTime);
      return cost;
    }

    /// <summary>
    /// A cost equal to the current coin balance still counts as affordable.
    /// </summary>
    public bool CanSofortFertigstellen(long gebaeudeInstanceId)
    {
      var cost = GetSofortFertigstellenCosts(gebaeudeInstanceId);
      return cost <= IoC.Get<IResourcesRepository>().Get(ResourceType.PrilazaCoins);
    }

    /// <summary>
    /// The list is new, but its elements are the cached instance objects themselves.
    /// </summary>
    public List<GebaeudeInstance> GetGebaeudeInstances()
    {
      return Cache.Data.Values.ToList();
    }

    /// <summary>
    /// Returns the first instance id whose unique id matches exactly, or -1 when there is none.
    /// </summary>
    public long FindInstanceByUniqueId(string uniqueId)
    {
      Dictionary<long, GebaeudeInstance> data = Cache.Data;
      foreach (long key in data.Keys)
      {
        if (data[key].UniqueId == uniqueId)
        {
          return key;
        }
      }

      return -1;
    }

    /// <summary>
    /// Collects buildings that have at least one BauLimitierung entry at exactly the given club
    /// level. For example, entries at 3 and 7 qualify for level 7, while level 5 skips the
    /// building. For a qualifying building, the inner loop always finds an entry at or below the
    /// level, and the Contains check keeps each building in the list only once.
    /// </summary>
    public NextGebaeudeUnlockEntity GetNextClublevelGebaeudeUnlocks(int level)
    {
      NextGebaeudeUnlockEntity nextGebaeudeUnlockEntity = new NextGebaeudeUnlockEntity();
      int nextClublevel = level;
      List<Gebaeude> allGebaeude = IoC.Get<IDataPackageRepository>().GetAllGebaeude();

      foreach (var gebaeude in allGebaeude)
      {
        if (!gebaeude.BauLimitierung.All(x => x.VorbedinungClublevel != nextClublevel))
        {
          foreach (var bauEntry in gebaeude.BauLimitierung)
          {
            if (bauEntry.VorbedinungClublevel <= nextClublevel &&
                !nextGebaeudeUnlockEntity.Gebaeude.Contains(gebaeude))
            {
              nextGebaeudeUnlockEntity.Gebaeude.Add(gebaeude);
              break;
            }
          }
        }
      }

      return nextGebaeudeUnlockEntity;
    }

    public List<GebaeudeWrapper> GetLootboxGebaeudeInstances()
    {
      return GetGebaeudeInstancesByGebaeudeTyp(GebaeudeTyp.Lootbox);
    }

    /// <summary>
    /// One wrapper per cache entry. An entry whose static building is missing adds null to the
    /// list.
    /// </summary>
    public List<GebaeudeWrapper> GetAllGebaeudeInstances()
    {
      List<GebaeudeWrapper> result = new List<GebaeudeWrapper>();

      foreach (var instance in Cache.Data)
      {
        GebaeudeWrapper wrapper = GetGebaeudeWrapper(instance.Key);
        result.Add(wrapper);
      }

      return result;
    }

    public List<GebaeudeWrapper> GetGebaeudeInstancesByGebaeudeTyp(GebaeudeTyp typ)
    {
      List<GebaeudeWrapper> result = new List<GebaeudeWrapper>();

      foreach (var instance in Cache.Data)
      {
        GebaeudeWrapper wrapper = GetGebaeudeWrapper(instance.Key);
        if (wrapper.Entity.GebaeudeTyp == typ)
        {
          result.Add(wrapper);
        }
      }

      return result;
    }

    /// <summary>
    /// Instances that are construction sites are left out, so only finished and claimed buildings
    /// get a general state.
    /// </summary>
    public Dictionary<long, GeneralGebaeudeStatesModel> GetGeneralGebaeudeStates(GebaeudeTyp typ)
    {
      var gebaeudeInstances = GetGebaeudeInstancesByGebaeudeTyp(typ);
      Dictionary<long, GeneralGebaeudeStatesModel> stateList = new Dictionary<long, GeneralGebaeudeStatesModel>();
      var currentGebaeudeStates = GetCurrentBaustellenStates();

      foreach (var gebaeudeWrapper in gebaeudeInstances)
      {
        if (currentGebaeudeStates.ContainsKey(gebaeudeWrapper.GebaeudeInstanceId))
        {
          continue;
        }
        stateList.Add(gebaeudeWrapper.GebaeudeInstanceId, new GeneralGebaeudeStatesModel
        {
          GebaeudeInstanceId = gebaeudeWrapper.GebaeudeInstanceId,
          State = gebaeudeWrapper.GeneralGebaeudeState,
          UniqueId = gebaeudeWrapper.UniqueId
        });
      }
      return stateList;
    }

    public Dictionary<long, ItemGebaeudeStatesModel> GetItemGebaeudeStates()
    {
      List<GebaeudeWrapper> gebaeudeInstances = GetGebaeudeInstancesByGebaeudeTyp(GebaeudeTyp.Item);
      Dictionary<long, ItemGebaeudeStatesModel> stateList = new Dictionary<long, ItemGebaeudeStatesModel>();
      var currentGebaeudeStates = GetCurrentBaustellenStates();

      // GetRewardItemEntity is rebuilt for every item building, which means one data-package and
      // repository lookup pass per instance.
      foreach (var gebaeudeWrapper in gebaeudeInstances)
      {
        RewardItemEntity r = GetRewardItemEntity(gebaeudeWrapper.GebaeudeInstanceId);

        if (r == null && r.RewardGebaeudeStufeItems.Count >= gebaeudeWrapper.CurrentGebaeudeLevel)
        {
          continue;
        }

        if (currentGebaeudeStates.ContainsKey(gebaeudeWrapper.GebaeudeInstanceId))
        {
          continue;
        }

        int stueIndex = gebaeudeWrapper.CurrentGebaeudeLevel;
        // RewardgebaeudeStufe starts at 1, after adding the Stufe will be 1 as well
        // Index mapping: CurrentGebaeudeStufe 1 entspricht 0 in RewardGebaeudeStufeItems
        // Index mapping: CurrentGebaeudeStufe 2 entspricht 1 in RewardGebaeudeStufeItems
        // Index mapping: CurrentGebaeudeStufe 3 entspricht 2 in RewardGebaeudeStufeItems
        // Index mapping: CurrentGebaeudeStufe 4 entspricht 3 in RewardGebaeudeStufeItems
        int index = MathEvmefen.Clamp(stueIndex - 1, 0, r.RewardGebaeudeStufeItems.Count - 1);

        var gebaeudeStufe = r.RewardGebaeudeStufeItems[index];

        stateList.Add(gebaeudeWrapper.GebaeudeInstanceId, new ItemGebaeudeStatesModel
        {
          GebaeudeInstanceId = gebaeudeWrapper.GebaeudeInstanceId,
          State = ToItemGebaeudeState(gebaeudeStufe.GetState(), gebaeudeWrapper.GeneralGebaeudeState),
          UniqueId = gebaeudeWrapper.UniqueId
        });
      }

      return stateList;
    }

    /// <summary>
    /// Non-item buildings yield an empty list. For item buildings, the current level is used
    /// directly as the index, which by the mapping in GetItemGebaeudeStates is the next level's
    /// entry.
    /// </summary>
    protected List<TrainingsitemWrapper> GetItemsForGebaeudeStufe(GebaeudeWrapper wrapper)
    {
      List<TrainingsitemWrapper> items = new List<TrainingsitemWrapper>();

      if (wrapper.Entity?.GebaeudeTyp != GebaeudeTyp.Item)
      {
        return items;
      }

      List<TrainingsitemRewardWrapper> rewardItemEntities = GetRewardItemEntity(wrapper.GebaeudeInstanceId).RewardGebaeudeStufeItems[wrapper.CurrentGebaeudeLevel].TrainingsitemRewardWrappers;

      return rewardItemEntities.Select(x => x.Entity).ToList();
    }

    /// <summary>
    /// One slot per KostenItems entry of the current upgrade requirement, giving the needed amount,
    /// the amount in the inventory and the item data looked up by the decoded id.
    /// </summary>
    protected List<AufwertenCostSlotModel> GetAufwertenCosts(GebaeudeWrapper wrapper)
    {
      List<AufwertenCostSlotModel> result = new List<AufwertenCostSlotModel>();

      foreach (KeyValuePair<string, int> keyValuePair in wrapper.GetAufwertungRequirement().KostenItems)
      {
        AufwertenCostSlotModel slotModel = new AufwertenCostSlotModel();
        slotModel.NeededAmount = keyValuePair.Value;
        slotModel.AmountInInventory = IoC.Get<IInventarRepository>().GetAmountOfZwischenItems(keyValuePair.Key);
        slotModel.Item = IoC.Get<IDataPackageRepository>().GetZwischenItem(ItemHelper.GetId(keyValuePair.Key));
        result.Add(slotModel);
      }

      return result;
    }

    /// <summary>
    /// Level 0 and non-training buildings have no slots. Otherwise level n reads entry n - 1, and
    /// levels at or beyond the list length read the last entry. With [1,2,4]: level 2 gives 2,
    /// level 3 gives 4, level 5 gives 4. The instance id must be cached, or the dictionary indexer
    /// throws.
    /// </summary>
    protected int GetTrainingSlotCountForStufe(long gebaeudeInstanceId, int stufe)
    {
      if (stufe == 0)
      {
        return 0;
      }

      string uniqueId = Cache.Data[gebaeudeInstanceId].UniqueId;

      if (GebaeudeHelper.GetType(uniqueId) != GebaeudeTyp.Training)
      {
        return 0;
      }

      long gebaeudeId = GebaeudeHelper.GetId(uniqueId);
      TrainingsGebaeude trainingsGebaeude = IoC.Get<IDataPackageRepository>().GetTrainingsGebaeude(gebaeudeId);

      if (trainingsGebaeude == null)
      {
        return 0;
      }

      if (trainingsGebaeude.SlotFreischaltenListe.Count == 0)
      {
        return 0;
      }

      if (trainingsGebaeude.SlotFreischaltenListe.Count <= stufe)
      {
        return trainingsGebaeude.SlotFreischaltenListe[trainingsGebaeude.SlotFreischaltenListe.Count - 1];
      }

      return trainingsGebaeude.SlotFreischaltenListe[stufe - 1];
    }

    /// <summary>
    /// Counts only slots whose prerequisite level equals the tactics school's current level
    /// exactly. At level 2, slots that need level 1 are not counted.
    /// </summary>
    protected int GetTaktikSlotCountForTaktikschuleStufe(List<TaktikSlot> slots)
    {
      GebaeudeInstance gebaeudeInstance = Cache.Data.Values.FirstOrDefault(
        x => x.UniqueId == GebaeudeHelper.BuildUniqueId(GebaeudeTyp.Feature, TaktikschuleGebaeudeId));

      if (gebaeudeInstance == null)
      {
        return 0;
      }

      return slots.Count(x => x.VorbedinungGebaeude.Stufe == gebaeudeInstance.GebaeudeStufe);
    }

    /// <summary>
    /// An empty cost list counts as fulfilled, so a building with no item costs can always be
    /// upgraded unless it is at max level.
    /// </summary>
    protected bool AllAufwertenCostsRequirementsMet(List<AufwertenCostSlotModel> costSlots)
    {
      foreach (var slot in costSlots)
      {
        if (slot.AmountInInventory < slot.NeededAmount)
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Starts a countdown for every cached site that still has build time left. Null entries and
    /// buildings without Bauzeit are skipped, and sites already past their time get no timer. The
    /// foreach variable is a new variable on each pass, so every lambda publishes for its own
    /// instance key.
    /// </summary>
    private void SetupBaustellenTimer()
    {
      foreach (var instance in Cache.Data)
      {
        if (instance.Value == null)
        {
          continue;
        }

        GebaeudeWrapper wrapper = GetGebaeudeWrapper(instance.Key);

        if (wrapper.Entity.Bauzeit == null)
        {
          continue;
        }

        double seconds = wrapper.GetRemainingBauzeit().TotalSeconds;

        if (instance.Value.IsBaustelle && seconds > 0)
        {
          Countdown.Start(seconds, () =>
          {
            GebaeudeWrapper gebaeudeWrapper = GetGebaeudeWrapper(instance.Key);
            GebaeudeRepositoryEventsPayload payload =
              new GebaeudeRepositoryEventsPayload(GebaeudeRepositoryEvents.GebaeudeFertiggestelltNichtAbgeholt, gebaeudeWrapper);
            IoC.Get<IPublishSubscribe>().Publish(payload);
          });
        }
      }
    }

    /// <summary>
    /// stufe is the zero-based index of a reward level, so the level it describes is stufe + 1.
    /// Levels above the current one are Locked, e.g. index 2 at level 2. Reached levels are
    /// ReadyToUnlock while the unlock wrapper still lists the item under this building's id, and
    /// Unlocked otherwise.
    /// </summary>
    private ItemFreischaltungState GetItemFreischaltungState(string itemUniqueId, GebaeudeWrapper gebaeudeWrapper, int stufe, ItemFreischaltungWrapper itemFreischaltungWrapper)
    {
      if (stufe + 1 > gebaeudeWrapper.CurrentGebaeudeLevel)
      {
        return ItemFreischaltungState.Locked;
      }

      if (itemFreischaltungWrapper.ContainsGebaeude(gebaeudeWrapper.Entity.Id)
          && itemFreischaltungWrapper.Entity.GebaeudeToItems[gebaeudeWrapper.Entity.Id].Contains(itemUniqueId))
      {
        return ItemFreischaltungState.ReadyToUnlock;
      }

      return ItemFreischaltungState.Unlocked;
    }

    /// <summary>
    /// The count already includes the claimed instance, so count - 1 picks the BauEntry for this
    /// copy: the second copy of a building reads entry 1. Fame is granted only when that entry
    /// exists. The building is then registered with the repository for its type, and
    /// GebaeudeAbgeholt is published.
    /// </summary>
    private void AfterBaustelleClaimed(GebaeudeWrapper wrapper)
    {
      int count = IoC.Get<IGebaeudeRepository>().GetInstanceCount(wrapper.Entity.UniqueId);

      BauEntry bauEntry = wrapper.Entity.GetBauEntry(count - 1);

      if (bauEntry != null)
      {
        IoC.Get<IClublevelRepository>().AddFame(bauEntry.ClublevelBelohnung);
      }

      long id = wrapper.GebaeudeInstanceId;

      switch (wrapper.Entity.GebaeudeTyp)
      {
        case GebaeudeTyp.Training:
          IoC.Get<ITrainingsRepository>().AddTrainingGebaeude(id);
          break;
        case GebaeudeTyp.Lootbox:
          IoC.Get<ILootboxRepository>().AddLootbox(id);
          break;
        case GebaeudeTyp.Item:
          SetItemsToAvailableList(id, wrapper.Entity.Id);
          break;
      }

      GebaeudeRepositoryEventsPayload payload =
        new GebaeudeRepositoryEventsPayload(GebaeudeRepositoryEvents.GebaeudeAbgeholt, wrapper);
      IoC.Get<IPublishSubscribe>().Publish(payload);
    }

    /// <summary>
    /// Unlocks the items of the current level. Nothing happens when the item building is missing
    /// from the data package.
    /// </summary>
    private void SetItemsToAvailableList(long gebaeudeInstanceId, long id)
    {
      ItemGebaeude itemGebaeude = IoC.Get<IDataPackageRepository>().GetItemGebaeude(id);
      int currentGebaeudeStufe = GetGebaeudeWrapper(gebaeudeInstanceId).CurrentGebaeudeLevel;

      if (itemGebaeude != null)
      {
        IoC.Get<IItemFreischaltungRepository>().AddFreischaltung(itemGebaeude, currentGebaeudeStufe);
      }
    }

    /// <summary>
    /// The unlock state sets the base value, and values not listed keep Upgradable. A burning
    /// building then has the Fire flag added on top with a bitwise OR, while the debt and
    /// bankruptcy states leave the value unchanged.
    /// </summary>
    private ItemGebaeudeState ToItemGebaeudeState(ItemFreischaltungState itemFreischaltungState, GeneralGebaeudeState gebaeudeState)
    {
      // Item state
      ItemGebaeudeState state = ItemGebaeudeState.Upgradable;

      switch (itemFreischaltungState)
      {
        case ItemFreischaltungState.Locked:
          state = ItemGebaeudeState.ItemLocked;
          break;
        case ItemFreischaltungState.ReadyToUnlock:
          state = ItemGebaeudeState.Upgradable;
          break;
        case ItemFreischaltungState.Unlocked:
          state = ItemGebaeudeState.ItemUnlocked;
          break;
        case ItemFreischaltungState.None:
          state = ItemGebaeudeState.ItemUnlocked;
          break;
      }

      // General State
      switch (gebaeudeState)
      {
        case GeneralGebaeudeState.Brand:
          state |= ItemGebaeudeState.Fire;
          break;
        case GeneralGebaeudeState.SchuldenKonkurs:
          break;
        case GeneralGebaeudeState.SchuldenInsolvent:
          break;
        case GeneralGebaeudeState.KlubKonkurs:
          break;
      }

      return state;
    }
  }
}
