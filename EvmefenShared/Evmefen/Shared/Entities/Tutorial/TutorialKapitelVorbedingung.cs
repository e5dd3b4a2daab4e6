using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Tutorial
{
    /// <summary>
    /// Chapter precondition; Clublevel and KapitelVorbedingungTyp are only carried here, never
    /// checked.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TutorialKapitelVorbedingung
    {
        [DataMember]
        public int Clublevel { get; set; }

        /// <summary>
        /// Enum auf welche Tutorial Art das Kapitel aufm Client angezeigt werden soll.
        /// </summary>
        [DataMember]
        public TutorialKapitelVorbedingungTyp KapitelVorbedingungTyp { get; set; }
    }
}
