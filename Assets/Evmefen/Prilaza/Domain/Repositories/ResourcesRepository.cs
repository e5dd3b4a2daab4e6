/*
 * Holds the player's resource amounts in a static dictionary shared by every instance. Refresh and
 * the cash purchase fill it from server commands on the pipeline, while Reduce and Raise change it
 * locally. Each change publishes a per-type change event through RaiseEvent. Reduce, and Raise on
 * an existing entry, also report Euro and PrilazaCoins amounts to the tracking repository. Get and
 * HasEnough throw for a type that has not yet been loaded or raised.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Framework.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public class ResourcesRepository : IResourcesRepository
    {
        /// <summary>
        /// Static, so all instances read and write the same amounts; the constructor only creates
        /// the dictionary when none exists, so a new instance keeps values already loaded.
        /// </summary>
        private static readonly Cache<Dictionary<ResourceType, int>> Cache = new Cache<Dictionary<ResourceType, int>>();

        public ICommandPipeline CommandPipeline
        {
            // Resolved from the container on every access rather than stored.
            get { return IoC.Get<ICommandPipeline>(); }
        }

        public ResourcesRepository()
        {
            if (Cache.Data == null)
            {
                Cache.Data = new Dictionary<ResourceType, int>();
            }
        }

        public void SetCache(ResourceType resource, int amount)
        {
            Cache.Data[resource] = amount;
        }

        public int Get(ResourceType resource)
        {
            if (!Cache.Data.ContainsKey(resource))
            {
                throw new InvalidOperationException($"The resource typ {resource} doenst have a valid status");
            }

            return Cache.Data[resource];
        }

        public bool HasEnough(ResourceType resource, int amount)
        {
            if (!Cache.Data.ContainsKey(resource))
            {
                throw new InvalidOperationException($"The resource typ {resource} doenst have a valid status");
            }

            // With 50 held, asking for 50 leaves 0 and returns true, while asking for 51 leaves -1
            // and returns false.
            var resourceAmount = Cache.Data[resource] - amount;

            return resourceAmount >= 0;
        }

        public bool HasEnough(Resource resource)
        {
            return this.HasEnough(resource.Type, resource.Value);
        }

        public void Reduce(ResourceType resource, int amount)
        {
            // A zero amount returns before any lookup, so it does not throw even for a type that
            // was never loaded.
            if (amount == 0)
            {
                return;
            }

            // HasEnough throws for an unloaded type before this point; too small an amount is only
            // logged, and the value stays unchanged with no event.
            if (!this.HasEnough(resource, amount))
            {
                Debug.LogError(
                    $"reduce resource {resource}  currency : {Cache.Data[resource]} from currenty value {amount} is not valid. Check if enough currency exists");
                return;
            }

            if (resource == ResourceType.Euro || resource == ResourceType.PrilazaCoins)
            {
                IoC.Get<ITrackingRepository>().ReduceResourcesSpend(resource, amount);
            }

            Cache.Data[resource] = Cache.Data[resource] - amount;

            this.RaiseEvent(resource);
        }

        public void Raise(ResourceType resource, int amount)
        {
            // The first Raise for a type stores the amount as its starting value and is not
            // tracked; later raises add to it and track Euro and PrilazaCoins.
            if (!Cache.Data.ContainsKey(resource))
            {
                Cache.Data.Add(resource, amount);
            }
            else
            {
                Cache.Data[resource] = Cache.Data[resource] + amount;
                
                if (resource == ResourceType.PrilazaCoins || resource == ResourceType.Euro)
                {
                    IoC.Get<ITrackingRepository>().RaiseResourcesSpend(resource, amount);
                }
            }

            this.RaiseEvent(resource);
        }

        public bool IsInitialized(ResourceType resource)
        {
            return Cache.Data.ContainsKey(resource);
        }

        public void Refresh(Action callback)
        {
            // The cache changes only when the command completes: each returned resource overwrites
            // the local amount and publishes its event, and then the optional callback runs.
            this.CommandPipeline.Add(new GetResourcesCommand(result =>
            {
                for (var i = 0; i < result.Count; i++)
                {
                    var resource = result[i];

                    if (!Cache.Data.ContainsKey(resource.Type))
                    {
                        Cache.Data.Add(resource.Type, resource.Value);
                    }
                    else
                    {
                        Cache.Data[resource.Type] = resource.Value;
                    }
                    
                    this.RaiseEvent(resource.Type);
                }
                
                if (callback != null)
                {
                    callback();
                }
            }));  
        }
        
        public void Refresh()
        {
            this.Refresh(null);   
        }

        public void BuyNeededCashByGold(Resource cost, Action<bool> successCallback)
        {
            IoC.Get<ICommandPipeline>().Add(new BuyCashByGoldCommand(cost, response =>
            {
                // On a null or empty response a communication error is raised and successCallback
                // is never called.
                if (response == null || response.Count == 0)
                {
                    IoC.Get<IEventSystem>().Notify<CommunicationErrorEvent>(CommunicationErrorEvent.HttpError);
                    return;
                }

                var goldCost    = response.Find(m => m.Type == ResourceType.PrilazaCoins );
                var obtainedResource = response.Find(m => m.Type == ResourceType.Euro );

                // Gold goes through Reduce, so it is validated and tracked; the cash is added
                // straight to the cache, so it is not tracked and Euro must already be present.
                Reduce(goldCost.Type, goldCost.Value);
                Cache.Data[obtainedResource.Type] = Cache.Data[obtainedResource.Type] + obtainedResource.Value;
                this.RaiseEvent(obtainedResource.Type);

                successCallback(true);
            }));
        }

        public int GetNeededCash(int cost)
        {
            // The indexer throws if Euro was never loaded. A cost of 120 with 100 cash returns 20,
            // and a cost of 80 returns 0.
            var cash = Cache.Data[ResourceType.Euro];
            if (cost <= cash)
            {
                return 0;
            }
            
            return cost - cash;
        }

        private void RaiseEvent(ResourceType resource)
        {
            // Types without a case here change silently, with no event published.
            switch (resource)
            {
                case ResourceType.PrilazaCoins:
                    IoC.Get<IPublishSubscribe>().Publish(ResourcesRepositoryEvents.CoinsChanged);
                    break;
                
                case ResourceType.Euro:
                    IoC.Get<IPublishSubscribe>().Publish(ResourcesRepositoryEvents.CashChanged);
                    break;
                
                case ResourceType.KraftKnowHow:
                    IoC.Get<IPublishSubscribe>().Publish(ResourcesRepositoryEvents.KraftChanged);
                    break;
                
                case ResourceType.TechnikKnowHow:
                    IoC.Get<IPublishSubscribe>().Publish(ResourcesRepositoryEvents.TechnikChanged);
                    break;
                
                case ResourceType.PsychologieKnowHow:
                    IoC.Get<IPublishSubscribe>().Publish(ResourcesRepositoryEvents.PsychologieChanged);
                    break;
            }
        }
    }
}
