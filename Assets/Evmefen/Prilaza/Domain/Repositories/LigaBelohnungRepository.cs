/*
 * Tracks the reward earned from the final placement in the previous league, together with a
 * history entry for that league and the new league level. UpdateCache derives the reward type from
 * the own team's table position. HasBelohnung checks that this type maps to a lootbox in the data
 * package. ClaimLigaBelohnung requests the lootbox content from the server, adds it to the
 * inventory and clears the reward.
 */
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Backend.ActorBackend.Interfaces.Entities;
using Evmefen.Shared;
using Evmefen.Shared.Command;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities.Ligasystem;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public class LigaBelohnungRepository : ILigaBelohnungRepository
    {
        public BelohnungsTyp AvailableBelohnungsTyp { get; private set; }
        public LigaHistoryEntry HistoryEntry { get; private set; }
        public int NewLigaLevel { get; private set; }

        public ILigaRepository LigaRepository { get { return IoC.Get<ILigaRepository>(); } }

        public LigaKonfiguration LigaKonfiguration
        {
            get { return IoC.Get<IDataPackageRepository>().GetLigaKonfiguration(); }
        }

        public void SetCache(BelohnungsTyp typ, int currentLigaLevel, LigaHistoryEntry previousEntry)
        {
            this.AvailableBelohnungsTyp = typ;
            this.NewLigaLevel = currentLigaLevel;
            this.HistoryEntry = previousEntry;
        }

        public bool HasBelohnung()
        {
            // A reward counts only if its type is not None and its lootbox reference resolves; a
            // configured type whose lootbox is missing reports no reward.
            return this.AvailableBelohnungsTyp != BelohnungsTyp.None &&
                   this.IsLootboxAvailable(this.AvailableBelohnungsTyp);
        }

        public bool IsLootboxAvailable(BelohnungsTyp typ)
        {
            var lootboxRef = LigaKonfiguration.BelohnungKonfiguration.GetLootboxRef(typ);
            if (string.IsNullOrEmpty(lootboxRef))
            {
                return false;
            }

            var lootbox = IoC.Get<IDataPackageRepository>().GetLootboxByRef(lootboxRef);
            return lootbox != null;
        }

        public void ClaimLigaBelohnung(System.Action<LootboxContent> callback)
        {
            // Without a callback nothing is claimed and the reward stays pending.
            if (callback == null)
            {
                return;
            }

            IoC.Get<ICommandPipeline>().Add(new ClaimLigaBelohnungCommand(lootboxContent =>
            {
                this.UpdateInventar(lootboxContent);
                // The inventory is updated and the reward cleared before the caller hears back, so
                // the caller already sees HasBelohnung as false.
                this.ResetBelohnung();
                callback(lootboxContent);
            }));
        }

        public void UpdateCache(LigaWrapper previousLiga)
        {
            var tableEntries = previousLiga.Entity.GetLigaTabelle().ToList();
            // FindIndex gives a zero-based position. For example, a team in the third row has
            // index 2, which is passed as is to GetLigaAbschlussTyp and stored as LigaPlatzierung
            // 3.
            var ownTeamPlatz = tableEntries.FindIndex(x => x.TeamId == previousLiga.OwnTeamId);
            var entry = ownTeamPlatz >= 0 ? tableEntries[ownTeamPlatz] : null;

            // If the own team is not in the table, the cached reward stays unchanged.
            if (entry == null)
            {
                return;
            }

            var abschlussTyp = this.LigaKonfiguration.GetLigaAbschlussTyp(ownTeamPlatz);
            var newReward = this.LigaKonfiguration.GetLigaBelohnung(abschlussTyp);
            // The new level comes from the current league, while the history entry describes the
            // previous one.
            var ligaWrapper = this.LigaRepository.GetLigaWrapper();
            this.SetCache(newReward, 
                ligaWrapper.CurrentLigaLevel,
                new LigaHistoryEntry { LigaLevel = previousLiga.CurrentLigaLevel, LigaId = previousLiga.Entity.Id, LigaPlatzierung = ownTeamPlatz + 1 });
        }

        public void ResetBelohnung()
        {
            // Only the type is cleared; the history entry and the new level are kept.
            this.AvailableBelohnungsTyp = BelohnungsTyp.None;
        }

        private void UpdateInventar(LootboxContent lootboxContent)
        {
            IoC.Get<ILootboxRepository>().ProcessLootboxContent(lootboxContent);
        }
    }
}
