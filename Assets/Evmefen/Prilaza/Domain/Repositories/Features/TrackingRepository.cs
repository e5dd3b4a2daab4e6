/*
 * Keeps the spent Euro and coin totals in a cache and reports resource spending to the server
 * through the command pipeline. The cache is static, so every instance reads and writes the same
 * data. SetCache installs that data, and ReduceResourcesSpend and GetTrackingResource dereference
 * Cache.Data.
 */
using System;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;

namespace Evmefen.Prilaza.Domain.Repositories.Features
{
    public class TrackingRepository : ITrackingRepository
    {
        #region private Properties
        private static readonly Cache<Shared.Entities.Tracking> Cache = new Cache<Tracking>();
        
        #endregion

        public void RaiseResourcesSpend(ResourceType type, int amount)
        {
            var req = new TrackingRequest
            {
                ResourceType = type,
                Amount = amount
            };
            // The empty callback discards the command's response, and the local cache is left
            // unchanged here.
            IoC.Get<ICommandPipeline>().Add(new RaiseTrackingResourcesCommand(req, a => { }));
        } 
        
        public void ReduceResourcesSpend(ResourceType type, int amount)
        {
            var req = new TrackingRequest
            {
                ResourceType = type,
                Amount = amount
            };
            // Only Euro and PrilazaCoins add to the cached totals; other types are sent through
            // the pipeline without any local change.
            switch (type)
            {
                case ResourceType.Euro:
                    Cache.Data.CashSpend += amount;
                    break;
                case ResourceType.PrilazaCoins:
                    Cache.Data.CoinsSpend += amount;
                    break;
            }
            IoC.Get<ICommandPipeline>().Add(new RaiseTrackingResourcesCommand(req, a => { }));
        } 
        
        public void SetCache(Tracking trackingData)
        {
            Cache.Data = trackingData;
        }

        public int GetTrackingResource(ResourceType type)
        {
            switch (type)
            {
                case ResourceType.Euro:
                    return Cache.Data.CashSpend;
                case ResourceType.PrilazaCoins:
                    return Cache.Data.CoinsSpend;
                default:
                    // Types without a cached total throw here instead of returning zero.
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }
    }
}
