/*
 * Seeds the repositories that one world-cup match reads from, then hands them out bundled for that
 * match. SetCache pushes the own match plan's lineup, formation id, defensive and offensive tactic
 * items and the opponent into their repositories, then links lineup and formation to each other.
 * Get later resolves the same repository interfaces from IoC into a WeltpokalSpielWrapper and adds
 * the stage to display. SetCache must run before Get for the wrapper's repositories to hold this
 * match's data.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.Weltpokal;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Weltpokal.Matchmaking;
using Evmefen.Shared.UIEntities;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories.Features.Weltpokal
{
    public class WeltpokalSpielRepository : IWeltpokalSpielRepository
    {
        public WeltpokalSpielRepository()
        {
        }

        public void SetCache(Matchplan ownMatchplan, WeltpokalGegenspieler gegenspieler)
        {
            IFussballspielerWeltpokalAufstellungRepository aufstellungRepo = IoC.Get<IFussballspielerWeltpokalAufstellungRepository>();
            ISpielsystemWeltpokalRepository spielsystemRepo = IoC.Get<ISpielsystemWeltpokalRepository>();
            IDefensivTaktikSlotRepository defensiveSlotRepo = IoC.Get<IDefensivTaktikSlotRepository>();
            IOffensivTaktikSlotRepository offensiveSlotRepo = IoC.Get<IOffensivTaktikSlotRepository>();
            IGegenspielerRepository gegenspielerRepository = IoC.Get<IGegenspielerRepository>();

            aufstellungRepo.SetCache(ownMatchplan.Aufstellung);
            spielsystemRepo.SetCache(ownMatchplan.SpielsystemId);
            defensiveSlotRepo.SetCache(ownMatchplan.TaktikItemDefensiv);
            offensiveSlotRepo.SetCache(ownMatchplan.TaktikItemOffensiv);
            gegenspielerRepository.SetCache(gegenspieler);

            // The two Init calls come after every SetCache so that formation and lineup each see
            // the other's seeded data when they are linked.
            spielsystemRepo.Init(aufstellungRepo);
            aufstellungRepo.Init(spielsystemRepo);
        }

        public WeltpokalSpielWrapper Get()
        {
            WeltpokalSpielWrapper wrapper = new WeltpokalSpielWrapper();
            wrapper.AufstellungRepo = IoC.Get<IFussballspielerWeltpokalAufstellungRepository>();
            wrapper.SpielsystemRepo = IoC.Get<ISpielsystemWeltpokalRepository>();
            wrapper.SpielberichtRepo = IoC.Get<IWeltpokalSpielberichtRepository>();
            wrapper.DefensivTaktikSlotsRepo = IoC.Get<IDefensivTaktikSlotRepository>();
            wrapper.OffensivTaktikSlotsRepo = IoC.Get<IOffensivTaktikSlotRepository>();
            wrapper.GegenspielerRepo = IoC.Get<IGegenspielerRepository>();

            // The stage id is read from the user repository at the moment Get runs; SetCache does
            // not store it.
            wrapper.StufenId = IoC.Get<IWeltpokalUserRepository>().GetUserWrapper().GetCurrentStufeToDisplay();

            return wrapper;
        }
    }

    public class WeltpokalSpielWrapper
    {
        public WeltpokalSpielWrapper()
        {
        }

        public int StufenId { get; set; }

        /// <summary>
        /// These are typed as the general repository interfaces, so the world-cup specific
        /// instances assigned in Get are used here through their base contracts.
        /// </summary>
        public ISpielsystemRepository SpielsystemRepo { get; set; }
        public IFussballspielerAufstellungRepository AufstellungRepo { get; set; }
        public IDefensivTaktikSlotRepository DefensivTaktikSlotsRepo { get; set; }
        public IOffensivTaktikSlotRepository OffensivTaktikSlotsRepo { get; set; }
        public ISpielberichtRepository SpielberichtRepo { get; set; }
        public IGegenspielerRepository GegenspielerRepo { get; set; }

        public void SetEnemy(WeltpokalGegenspieler gegenspieler)
        {
            // Only the opponent is replaced; the lineup, formation and tactic repositories keep
            // what SetCache gave them.
            GegenspielerRepo.SetCache(gegenspieler);
        }
    }
}
