/*
 * Serializable data contract for the state of one placed building. It links to a building
 * definition by UniqueId and holds its current level, build start time, elapsed build time and
 * whether it is still under construction.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class GebaeudeInstance
    {
        [DataMember]
        public string UniqueId { get; set; }
        [DataMember]
        public int GebaeudeStufe { get; set; }
        [DataMember]
        public TimeSpan ElapsedBauzeitForClient { get; set; }
        [DataMember]
        public DateTime StartBauzeit { get; set; }
        [DataMember]
        public bool IsBaustelle { get; set; }
    }
}
