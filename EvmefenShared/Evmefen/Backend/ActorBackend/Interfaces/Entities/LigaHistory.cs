/*
 * Holds a league history ordered newest first: index 0 is the current league and index 1 the
 * previous one. It starts with one level-1 entry. SetPlatzierungAndLigaLevel closes the current
 * entry and pushes a new one in front, and SetLigaId names the current entry. The getters return
 * null or Guid.Empty when an index is missing.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Backend.ActorBackend.Interfaces.Entities
{
    [DataContract]
    public class LigaHistory
    {
        public LigaHistory()
        {
            LigaHistoryEntries = new List<LigaHistoryEntry> {new LigaHistoryEntry {LigaLevel = 1}};
        }

        [DataMember]
        public List<LigaHistoryEntry> LigaHistoryEntries { get; set; }

        public int EntriesCount
        {
            get { return LigaHistoryEntries.Count; }
        }

        public bool HasDistributedLiga
        {
            get
            {
                // Several entries, or a single entry with a non-empty id, count as distributed;
                // indexing [0] needs a non-empty list.
                if (EntriesCount > 1) return true;
                return LigaHistoryEntries[0].LigaId != System.Guid.Empty;
            }
        }

        public void SetPlatzierungAndLigaLevel(int plazierung, int ligaLevel, Evmefen.Shared.Enums.LigaAbschlussTyp ligaAbschluss)
        {
            // Placement is written before the insert so it lands on the old entry: [A] with (3, 2,
            // x) becomes [new level-2 entry, A with placement 3].
            LigaHistoryEntries[0].LigaPlatzierung = plazierung;
            LigaHistoryEntries.Insert(0, new LigaHistoryEntry {LigaLevel = ligaLevel, LigaAbschluss = ligaAbschluss });
        }

        public void SetLigaId(System.Guid ligaId)
        {
            var currentLiga = LigaHistoryEntries[0];
            currentLiga.LigaId = ligaId;
        }

        public System.Guid GetPreviousLigaId()
        {
            var previousLiga = GetPreviousLiga();
            if (previousLiga == null) return System.Guid.Empty;
            return previousLiga.LigaId;
        }

        public LigaHistoryEntry GetCurrentLiga()
        {
            return GetByIndex(0);
        }

        public LigaHistoryEntry GetPreviousLiga()
        {
            return GetByIndex(1);
        }

        public LigaHistoryEntry GetByIndex(int index)
        {
            if (LigaHistoryEntries.Count <= index) return null;
            return LigaHistoryEntries[index];
        }
    }
}
