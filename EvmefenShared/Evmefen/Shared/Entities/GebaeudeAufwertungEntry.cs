/*
 * A serializable data contract for one building upgrade step. It holds the prerequisite kind with
 * its club level or required building stage, the cost kind with either a resource or a dictionary
 * of item counts, the club-level points granted as a reward, and the build time.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class GebaeudeAufwertungEntry
    {
        [DataMember]
        public GebaeudeAufwertenVorbedinungTyp VorbedinungTyp { get; set; }

        [DataMember]
        public int VorbedinungClublevel { get; set; }

        [DataMember]
        public GebaeudeStufe VorbedinungGebaeude { get; set; }

        [DataMember]
        public GebaeudeAufwertungKostenTyp KostenTyp { get; set; }

        [DataMember]
        public Resource KostenResource { get; set; }

        [DataMember]
        public Dictionary<string, int> KostenItems { get; set; }

        [DataMember]
        public int BelohungClublevelPunkte { get; set; }

        [DataMember]
        public EntityTimeSpan Bauzeit { get; set; }
    }
}
