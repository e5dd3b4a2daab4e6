/*
 * Keeps a team lineup as a cached map from field position to player Guid and answers queries about
 * it, with Guid.Empty marking a cleared position. Set queues a server command and updates the
 * cache without waiting for the reply; a failed reply only raises an HTTP error event. Cache
 * changes made through SetCache publish CacheUpdated. A spielsystem repository must be supplied,
 * by Init or an override, before Get or the strength queries run. Subclasses choose the command
 * used for each lineup kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Shared.Extensions;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Prilaza.Domain.Repositories.Team
{
    public abstract class FussballspielerAufstellungRepository : IFussballspielerAufstellungRepository
    {
        /// <summary>
        /// SetCache(dictionary) replaces its Data, and Set and RemovePlayerFromPositions edit it in
        /// place.
        /// </summary>
        protected readonly Cache<Dictionary<Fussballspielerposition, Guid>> Cache = new Cache<Dictionary<Fussballspielerposition, Guid>>();

        public ICommandPipeline CommandPipeline
        {
            get { return IoC.Get<ICommandPipeline>(); }
        }

        public IFussballspielerRepository FussballspielerRepository
        {
	        get { return IoC.Get<IFussballspielerRepository>(); }
        }

	    /// <summary>
	    /// The base class gets this through Init, while the default subclass overrides the getter
	    /// instead.
	    /// </summary>
	    protected virtual ISpielsystemRepository SpielsystemRepository { get; set; }

	    public bool IsBereitsAufgestellt(Guid fussballspielerId)
		{
			return Cache.Data.ContainsValue(fussballspielerId);
		}

        public IList<Guid> GetFussballspielerGuidsForMannschaftsteil(Mannschaftsteil mannschaftsteil)
        {
            return Cache.Data.Where(x => x.Key.GetMannschaftsteil() == mannschaftsteil).Select(x => x.Value).ToList();
        }

        public Dictionary<Fussballspielerposition, Guid> GetCache()
        {
            return Cache.Data;
        }

        /// <summary>
        /// With no current spielsystem, the cache is reset to an empty map and an empty result is
        /// returned. Otherwise, positions holding Guid.Empty are skipped and each other Guid is
        /// resolved to a candidate.
        /// </summary>
        public Dictionary<Fussballspielerposition, FussballspielerCandidate> Get()
        {
            var result = new Dictionary<Fussballspielerposition, FussballspielerCandidate>();

            if (SpielsystemRepository.GetCurrent() == null)
            {
                Cache.Data = new Dictionary<Fussballspielerposition, Guid>();
                return result;
            }

            var data = Cache.Data;
            foreach (Fussballspielerposition fussballspielerposition in data.Keys)
            {
                var id = data[fussballspielerposition];

                if (id != Guid.Empty)
                {
                    var candidate = IoC.Get<IFussballspielerRepository>().GetCandidate(id);
                    result[fussballspielerposition] = candidate;
                }
            }

            return result;
        }

	    public IList<AufstellungsEntry> GetEntries()
	    {
            IList<AufstellungsEntry> result = new List<AufstellungsEntry>();

		    foreach (KeyValuePair<Fussballspielerposition, Guid> data in Cache.Data)
		    {
			    result.Add(new AufstellungsEntry() {Position=data.Key, FussballspielerId = data.Value});
		    }
		    return result;
	    }

	    /// <summary>
	    /// The cache is updated and the callback gets true at once. The server result only triggers
	    /// the error event, so a rejected change stays in the cache.
	    /// </summary>
	    public virtual void Set(Guid fussballspielerId, Fussballspielerposition position, Action<bool> callback)
	    {
		    var request = new ChangeFussballspielerAufstellungRequest();
		    request.Fussballspieler = fussballspielerId;
		    request.Position = position;

			CommandPipeline.Add(new SetAufstellungCommand(request, delegate(SetAufstellungResult result)
		    {
				if (!result.IsSuccessful)
				{
					IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
				}
		    }));

	        SetCache(position, fussballspielerId);

		   callback(true);
	    }

	    public virtual void Init(ISpielsystemRepository repro)
	    {
		    SpielsystemRepository = repro;
	    }

	    /// <summary>
	    /// CacheUpdated is published after the swap, so subscribers read the new lineup.
	    /// </summary>
	    public void SetCache(Dictionary<Fussballspielerposition, Guid> aufstellung)
	    {
		    Cache.Data = aufstellung;
			IoC.Get<IPublishSubscribe>().Publish(FussballspielerAufstellungRepositoryEvents.CacheUpdated);
	    }

	    public bool IsTorwartInAufstellung()
	    {
			// A TW key holding Guid.Empty counts as no keeper.
			return Cache.Data.Any(x => x.Key == Fussballspielerposition.TW && x.Value != Guid.Empty);
	    }

	    public MyTeamUiSpielerstaerkeModel GetSpielerStaerkeModel(ITaktikSlotRepository taktikSlotRepo)
		{
			return IoC.Get<IStaerkeBerechnungRepository>().GetSpielerStaerkeModel(this.Get(), SpielsystemRepository.GetCurrent(), taktikSlotRepo);
		}

        public MyTeamUiSpielerstaerkeData GetSpielerstaerkeUebersichtData(FussballspielerCandidate candidate, Fussballspielerposition position, ITaktikSlotRepository taktikSlotRepo)
        {
            return IoC.Get<IStaerkeBerechnungRepository>().GetSpielerstaerkeUebersichtData(candidate, position, Get(), SpielsystemRepository.GetCurrent(), taktikSlotRepo);
        }
        
        /// <summary>
        /// Clears the player's position to Guid.Empty but keeps the key. Unlike SetCache, it
        /// publishes no update event.
        /// </summary>
        public virtual void RemovePlayerFromPositions(FussballspielerCandidate candidate)
        {
            if (!Cache.Data.ContainsValue(candidate.Id))
            {
                return;
            }

            Fussballspielerposition position = Cache.Data.First(x => x.Value == candidate.Id).Key;

            Cache.Data[position] = Guid.Empty;
        }

        /// <summary>
        /// Does nothing when Cache.HasCachedData is false, yet Set still reports success. A player
        /// who is already placed is first cleared from the old key. Example: player A on TW set to
        /// position P leaves TW as Guid.Empty, then P gets A.
        /// </summary>
        protected void SetCache(Fussballspielerposition position, Guid fussballspielerId)
        {
            if (Cache.HasCachedData)
            {
                if (Cache.Data.ContainsValue(fussballspielerId))
                {
                    var key = Cache.Data.First(x => x.Value == fussballspielerId).Key;
                    Cache.Data[key] = Guid.Empty;
                }

                if (Cache.Data.ContainsKey(position))
                {
                    Cache.Data[position] = fussballspielerId;
                }
                else
                {
                    Cache.Data.Add(position, fussballspielerId);
                }

                IoC.Get<IPublishSubscribe>().Publish(FussballspielerAufstellungRepositoryEvents.CacheUpdated);
            }
        }
    }
}
