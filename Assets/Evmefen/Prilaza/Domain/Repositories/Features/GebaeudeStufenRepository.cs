/*
 * Keeps at most one building wrapper waiting for an upgrade, in a static cache shared by all
 * instances. Callers store it, test for it, then take it, which empties the slot.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Framework.Platform;

namespace Evmefen.Prilaza.Domain.Repositories.Features
{
    public class GebaeudeStufenRepository : IGebaeudeStufenRepository
    {
        private static readonly Cache<GebaeudeWrapper> Cache = new Cache<GebaeudeWrapper>();

        public bool HasUpgradableBuilding()
        {
            return Cache.Data != null;
        }

        public void AddUpgradableBuilding(GebaeudeWrapper gebaeudeWrapper)
        {
            Cache.Data = gebaeudeWrapper;
        }

        /// <summary>
        /// After this call, HasUpgradableBuilding is false until the next Add.
        /// </summary>
        public GebaeudeWrapper GetAndClearUpgradableBuilding()
        {
            GebaeudeWrapper gebaeudeWrapper = Cache.Data;
            Cache.Data = null;
            return gebaeudeWrapper;
        }
    }
}
