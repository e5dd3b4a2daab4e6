/*
 * Serializable record of one league stint: its id, level, placement and outcome. The constructor
 * defaults placement to -1 and the outcome to None, and LigaId stays Guid.Empty until it is set.
 */
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.Ligasystem;

namespace Evmefen.Backend.ActorBackend.Interfaces.Entities
{
    [DataContract]
    public class LigaHistoryEntry
    {
        public LigaHistoryEntry()
        {
            LigaPlatzierung = -1;
            LigaAbschluss = Evmefen.Shared.Enums.LigaAbschlussTyp.None;
        }

        [DataMember]
        public System.Guid LigaId { get; set; }

        [DataMember]
        public int LigaLevel { get; set; }

        [DataMember]
        public int LigaPlatzierung { get; set; }

        [DataMember]
        public Evmefen.Shared.Enums.LigaAbschlussTyp LigaAbschluss { get; set; }
    }
}
