/*
 * Holds the building and training item ids that a tutorial section's completion is matched
 * against.
 */
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Tutorial
{
    [DataContract]
    public class TutorialAbschnittAbschlussBedingung
    {
        [DataMember]
        public string GebaeudeUniqueId { get; set; }

        [DataMember]
        public string TrainingItemUniqueId { get; set; }
    }
}
