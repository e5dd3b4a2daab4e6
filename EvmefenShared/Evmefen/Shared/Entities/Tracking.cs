/*
 * Tracking data per player: whether start values were granted, and running totals of coins and
 * cash spent.
 */
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [DataContract]
    public class Tracking
    {
        public Tracking()
        {
            CoinsSpend = 0;
            CashSpend = 0;
        }

        [DataMember]
        public bool ReceivedStartValues { get; set; }

        [DataMember]
        public int CoinsSpend { get; set; }

        [DataMember]
        public int CashSpend { get; set; }
    }
}
