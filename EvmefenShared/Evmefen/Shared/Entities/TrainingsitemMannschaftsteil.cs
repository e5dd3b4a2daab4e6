/*
 * Serializable pair of a Mannschaftsteil value and a count (Anzahl), with no logic of its own.
 */
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [System.Serializable]
    [System.Runtime.Serialization.DataContract]
    public class TrainingsitemMannschaftsteil
    {
        [System.Runtime.Serialization.DataMember] public Mannschaftsteil Mannschaftsteil { get; set; }
        [System.Runtime.Serialization.DataMember] public int Anzahl { get; set; }
    }
}
