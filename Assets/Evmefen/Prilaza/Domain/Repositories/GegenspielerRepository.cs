/*
 * Holds a cached opponent and converts it into the lineup and player-candidate views the UI uses.
 * Subclasses supply the actual fetch through the protected GetGegenspieler overload and store
 * results with SetCacheInternal. The public overload always asks for a blocking fetch, while
 * Refresh clears the cache first and asks for a non-blocking one. A small generic event type for
 * in-game shop purchases is also declared here.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Command;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.UIEntities;
using Evmefen.Shared.PublishSubscribe;
using System;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public abstract class GegenspielerRepository : IGegenspielerRepository
    {
        protected readonly Cache<Gegenspieler> Cache = new Cache<Gegenspieler>();

        protected GegenspielerRepository()
        {
        }

        public Evmefen.Shared.Command.ICommandPipeline CommandPipeline
        {
            get
            {
                return IoC.Get<Evmefen.Shared.Command.ICommandPipeline>();
            }
        }

        public void SetCache(Gegenspieler gegenspieler)
        {
            this.SetCacheInternal(gegenspieler);
        }

        public Gegenspieler GetCache()
        {
            return this.Cache.Data;
        }

        /// <summary>
        /// Clearing the cache first makes the fetch start from no data. The empty callback discards
        /// the result, so only what the subclass stores in the cache remains.
        /// </summary>
        public void Refresh()
        {
            this.Cache.Data = null;
            this.GetGegenspieler((gegenspieler) =>
            {

            }, false);
        }

        public void GetGegenspieler(System.Action<GegenspielerWrapper> callback)
        {
            GetGegenspieler(callback, true);
        }

        protected abstract void GetGegenspieler(System.Action<GegenspielerWrapper> callback, bool isBlocking);

        protected void CreateGegenspielerWrapper(Gegenspieler gegenspieler, System.Action<GegenspielerWrapper> callback)
        {
            Dictionary<Fussballspielerposition, Fussballspieler> gegenAufstellung = new Dictionary<Fussballspielerposition, Fussballspieler>();
            // Empty Guid slots map to null, and an id not found among the opponent's players also
            // yields null because List.Find returns the default.
            foreach (KeyValuePair<Fussballspielerposition, System.Guid> aufstellungEntry in gegenspieler.Matchplan.Aufstellung)
            {
                gegenAufstellung.Add(
                    aufstellungEntry.Key,
                    aufstellungEntry.Value == System.Guid.Empty ? null : gegenspieler.Fussballspieler.Find(x => x.Id == aufstellungEntry.Value)
                );
            }
            var gegenspielerWrapper = new GegenspielerWrapper{
                Entity = gegenspieler,
                CurrentAufstellung = new List<AufstellungsModelData>()
            };

            // Both builders are reused for every position, with their fields overwritten before
            // each CreateInstance call.
            var aufstellungsDataBuilder = new AufstellungsModelDataBuilder();
            aufstellungsDataBuilder.MalusFussballspielerPositionen = IoC.Get<IDataPackageRepository>().GetMalusFussballspielerPositionen();

            var gegenspielerCandidateBuilder = new FussballspielerCandidateBuilder();
            // One lineup entry and one candidate are added per position, with null players
            // included.
            foreach (Fussballspielerposition position in gegenAufstellung.Keys)
            {
                Fussballspieler fussballSpieler = gegenAufstellung[position];
                aufstellungsDataBuilder.Fussballspieler = fussballSpieler;
                aufstellungsDataBuilder.Position = position;
                gegenspielerWrapper.CurrentAufstellung.Add(AufstellungsModelData.CreateInstance(aufstellungsDataBuilder, true));

                gegenspielerCandidateBuilder.Fussballspieler = fussballSpieler;
                gegenspielerWrapper.Fussballspieler.Add(FussballspielerCandidate.CreateInstance(gegenspielerCandidateBuilder, true));
            }
            // The callback runs synchronously before this method returns.
            callback(gegenspielerWrapper);
        }

        protected void SetCacheInternal(Gegenspieler gegenspieler)
        {
            this.Cache.Data = gegenspieler;
        }
    }

    public class IngameShopBuyedEvent<TBuyable>
    {
        public IngameShopBuyedEvent(TBuyable boughtObject)
        {
            BoughtObject = boughtObject;
        }

        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public TBuyable BoughtObject { get; private set; }
    }
}
