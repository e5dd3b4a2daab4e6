/*
 * Serializable description of a building placed at start: the level it begins at and the
 * south-west cell that fixes its position.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.Items;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class StartGebaeude
    {
        [DataMember]
        public GebaeudeStufe InitialGebaeudeStufe { get; set; }
        [DataMember]
        public VereinsgelaendeVector SouthWestCell { get; set; }
    }
}
