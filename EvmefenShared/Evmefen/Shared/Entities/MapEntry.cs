/*
 * A building's rectangular footprint on the grid, stored as its south-west cell plus a size. The
 * other three corners are derived on each read and marked IgnoreDataMember, so only the instance
 * id, size and south-west cell are serialized. Intersects compares two footprints by their
 * south-west and north-east corners.
 */
using System;
using System.Runtime.Serialization;


namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class MapEntry
    {
        [DataMember]
        public long InstanceId { get; set; }

        [DataMember]
        public VereinsgelaendeVector Size { get; set; }

        [DataMember]
        public VereinsgelaendeVector SouthWestCell { get; set; }

        /// <summary>
        /// Computed from SouthWestCell and Size on every access, so it follows changes to either
        /// without being stored.
        /// </summary>
        [IgnoreDataMember]
        public VereinsgelaendeVector NorthEastCell
        {
            get
            {
                return SouthWestCell.GetNorthEastCell(Size);
            }
        }
        [IgnoreDataMember]
        public VereinsgelaendeVector NorthWestCell
        {
            get
            {
                return SouthWestCell.GetNorthWestCell(Size);
            }
        }

        [IgnoreDataMember]
        public VereinsgelaendeVector SouthEastCell
        {
            get
            {
                return SouthWestCell.GetSouthEastCell(Size);
            }
        }

        /// <summary>
        /// Delegates the rectangle overlap test to VereinsgelaendeVector.Intersects, passing the
        /// south-west and north-east corners of both footprints.
        /// </summary>
        public bool Intersects(MapEntry mapEntry)
        {
            return VereinsgelaendeVector.Intersects(SouthWestCell, NorthEastCell, mapEntry.SouthWestCell, mapEntry.NorthEastCell);
        }
    }
}
