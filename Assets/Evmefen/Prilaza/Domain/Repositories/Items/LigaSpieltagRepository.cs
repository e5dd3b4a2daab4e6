/*
 * Keeps one LigaSpieltagWrapper per league match day in a static cache, each bundling the lineup,
 * formation, defensive and offensive tactic slot, and match report repositories for that day.
 * SetCache rebuilds the whole list from the server's match plans. Get returns the wrapper for a
 * day; when none exists, it builds one from the default lineup and the current default formation
 * and stores it. The Set methods fetch the day's wrapper through Get and forward the change to the
 * matching repository, so editing a day with no match plan first creates its default wrapper.
 * StartMatch only queues a command and leaves the cache untouched.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Commands;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Prilaza.Domain.Repositories.Team;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories.Items
{
    public class LigaSpieltagRepository : ILigaSpieltagRepository
    {
        /// <summary>
        /// Static, so every instance of this repository reads and writes the same list of match day
        /// wrappers.
        /// </summary>
        public static Cache<List<LigaSpieltagWrapper>> Cache = new Cache<List<LigaSpieltagWrapper>>();

        public void SetCache(Dictionary<int, Matchplan> ligaMatchplan)
        {
            // The list is replaced, not merged, so wrappers that Get built earlier for days
            // missing from ligaMatchplan are dropped.
            Cache.Data = new List<LigaSpieltagWrapper>();
            foreach(KeyValuePair<int, Matchplan> kvMatchplan in ligaMatchplan)
            {
                var matchDay = kvMatchplan.Key;
                var matchplan = kvMatchplan.Value;
                var wrapper = new LigaSpieltagWrapper();
                // Each match day gets its own fresh set of repositories, so changes on one day
                // never reach another day's state.
                var aufstellungRepo = new FussballspielerLigaAufstellungRepository();
                var spielsystemRepo = new SpielsystemLigaRepository();
                var defensivSlotRepo = new DefensivLigaTaktikSlotRepository();
                var offensivSlotRepo = new OffensivLigaTaktikSlotRepository();
                var spielberichtRepo = new LigaSpielberichtRepository();
                
                // Caches are filled from the match plan before Init, so the repositories start
                // with the server's lineup, formation and tactic items for this day.
                aufstellungRepo.SetCache(matchplan.Aufstellung);
                spielsystemRepo.SetCache(matchplan.SpielsystemId);
                defensivSlotRepo.SetCache(matchplan.TaktikItemDefensiv);
                offensivSlotRepo.SetCache(matchplan.TaktikItemOffensiv);
                
                // The formation and lineup repositories receive each other, so a formation change
                // on this day rebuilds the lineup held by this same day's lineup repository.
                spielsystemRepo.Init(matchDay, aufstellungRepo);
                aufstellungRepo.Init(matchDay, spielsystemRepo);
                defensivSlotRepo.Init(matchDay);
                offensivSlotRepo.Init(matchDay);
                // The opponent's name is looked up in the current league wrapper for this match
                // day.
                spielberichtRepo.Init(matchDay, GetEnemyTeamName(matchDay));
                
                wrapper.Spieltag = matchDay;
                wrapper.SpielsystemRepo = spielsystemRepo;
                wrapper.AufstellungRepo = aufstellungRepo;
                wrapper.DefensivTaktikSlotsRepo = defensivSlotRepo;
                wrapper.OffensivTaktikSlotsRepo = offensivSlotRepo;
                wrapper.SpielberichtRepo = spielberichtRepo;
                
                Cache.Data.Add(wrapper);
            }
        }

        public LigaSpieltagWrapper Get(int spieltag)
        {
            // FirstOrDefault returns the first wrapper for the day. SetCache creates one per
            // dictionary key and this method adds one only when none is found, so each day has at
            // most one.
            var item = Cache.Data.FirstOrDefault(x => x.Spieltag == spieltag);
            if (item == null)
            {
                // No match plan exists for this day, so a wrapper is built from defaults: the
                // default lineup, the formation currently chosen as default, and empty tactic
                // slots.
                item = new LigaSpieltagWrapper();
                var aufstellungRepo = new FussballspielerLigaAufstellungRepository();
                aufstellungRepo.SetCache(IoC.Get<IFussballspielerDefaultAufstellungRepository>().GetCache());
                item.AufstellungRepo = aufstellungRepo;
                
                var spielsystemRepo = new SpielsystemLigaRepository();
                spielsystemRepo.SetCache(IoC.Get<ISpielsystemDefaultRepository>().GetCurrent().Id);
                item.SpielsystemRepo = spielsystemRepo;
                
                aufstellungRepo.Init(spieltag, item.SpielsystemRepo);
                spielsystemRepo.Init(spieltag, item.AufstellungRepo);
                
                var defensivSlotRepo = new DefensivLigaTaktikSlotRepository();
                // An empty slot dictionary means no tactic item is assigned to any defensive slot
                // yet.
                defensivSlotRepo.SetCache(new Dictionary<int, long>());
                defensivSlotRepo.Init(spieltag);
                item.DefensivTaktikSlotsRepo = defensivSlotRepo;
                
                var offensivSlotRepo = new OffensivLigaTaktikSlotRepository();
                offensivSlotRepo.SetCache(new Dictionary<int, long>());
                offensivSlotRepo.Init(spieltag);
                item.OffensivTaktikSlotsRepo = offensivSlotRepo;

                var spielberichtRepo = new LigaSpielberichtRepository();
                spielberichtRepo.Init(spieltag, GetEnemyTeamName(spieltag));
                item.SpielberichtRepo = spielberichtRepo;
                
                // Stored so that the next call for the same day returns this wrapper and keeps any
                // edits made to it.
                Cache.Data.Add(item);
                return item;
            }
            return item;
        }

        public void SetSpielsystem(int spieltag, long spielsystemId, System.Action<bool> callback)
        {
            // Get creates the wrapper if the day has none, so the formation change always has a
            // repository to go to.
            var wrapper = Get(spieltag);
            wrapper.SpielsystemRepo.Set(spielsystemId, callback);
        }

        public void SetAufstellung(int spieltag, Fussballspielerposition position, System.Guid fussballspielerId, System.Action<bool> callback)
        {
            var wrapper = Get(spieltag);
            wrapper.AufstellungRepo.Set(fussballspielerId, position, callback);
        }

        public void SetOffensivTaktik(int spieltag, int slotId, long taktikItemId, System.Action<bool> callback)
        {
            var wrapper = Get(spieltag);
            wrapper.OffensivTaktikSlotsRepo.SetTaktik(slotId, taktikItemId, callback);
        }

        public void SetDefensivTaktik(int spieltag, int slotId, long taktikItemId, System.Action<bool> callback)
        {
            var wrapper = Get(spieltag);
            wrapper.DefensivTaktikSlotsRepo.SetTaktik(slotId, taktikItemId, callback);
        }

        public void GetEnemyAufstellung(int spieltag, System.Action<Gegenspieler> callback)
        {
            var wrapper = Get(spieltag);
            // Passes the cached opponent from the day's wrapper to the callback synchronously,
            // without a server request.
            callback.Invoke(wrapper.GegenspielerRepo.GetCache());
        }

        public void StartMatch(int spieltag, System.Action<Spielbericht> callback)
        {
            // Queued on the shared command pipeline; the callback receives the match report once
            // the command completes.
            IoC.Get<ICommandPipeline>().Add(new StartLigaGameCommand(spieltag, callback));
        }

        private string GetEnemyTeamName(int spielTag)
        {
            var liga = IoC.Get<ILigaRepository>().GetLigaWrapper();
            return liga.GetEnemyTeamName(spielTag);
        }
    }
}
