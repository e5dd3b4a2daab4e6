/*
 * Plain data holder that groups, for one league match day, the repositories for formation, lineup,
 * defensive and offensive tactic slots, match report and opponent.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts;

namespace Evmefen.Prilaza.Domain.Repositories.Items
{
    public class LigaSpieltagWrapper
    {
        public int Spieltag;
        public ISpielsystemRepository SpielsystemRepo;
        public IFussballspielerAufstellungRepository AufstellungRepo;
        public IDefensivTaktikSlotRepository DefensivTaktikSlotsRepo;
        public IOffensivTaktikSlotRepository OffensivTaktikSlotsRepo;
        public ISpielberichtRepository SpielberichtRepo;
        public IGegenspielerRepository GegenspielerRepo;
    }
}
