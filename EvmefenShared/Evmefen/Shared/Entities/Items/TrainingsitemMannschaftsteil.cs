/*
 * Position with a plus/minus count for a training item. The team part is derived from the position
 * each time it is read, Anzahl returns the same number as PlusMinus, and neither derived value is
 * serialized.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Extensions;

namespace Evmefen.Shared.Entities.Items
{
    [Serializable]
    [DataContract(IsReference=true)]
    public class TrainingsitemMannschaftsteil
    {
        [DataMember]
        public Fussballspielerposition Position { get; set; }

        [DataMember]
        public int PlusMinus { get; set; }

        public Mannschaftsteil Mannschaftsteil { get { return Position.GetMannschaftsteil(); } }

        public int Anzahl { get { return PlusMinus; } }
    }
}
