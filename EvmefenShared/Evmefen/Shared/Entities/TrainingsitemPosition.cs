/*
 * Serializable pair of a player position and a count (Anzahl), with no logic of its own.
 */
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [System.Serializable]
    [System.Runtime.Serialization.DataContract]
    public class TrainingsitemPosition
    {
        [System.Runtime.Serialization.DataMember] public Fussballspielerposition Position { get; set; }
        [System.Runtime.Serialization.DataMember] public int Anzahl { get; set; }
    }
}
