using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class VereinsgelaendeSektor
    {

        #region Properties

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public Resource Cost { get; set; }

        /// <summary>
        /// The South West Cell of the Sector in Vereinsgelaende.
        /// </summary>
        [DataMember]
        public VereinsgelaendeVector SouthWestCell { get; set; }

        /// <summary>
        /// returns the size of the sektor in north, east direction.
        /// </summary>
        [DataMember]
        public VereinsgelaendeVector Size { get; set; }


        [DataMember]
        public List<VereinsgelaendeReservedField> ReservedFields { get; set; }

        /// <summary>
        /// returns the North East Cell of the sektor.
        /// </summary>
        [IgnoreDataMember]
        public VereinsgelaendeVector NorthEastCell
        {
            get
            {
                return this.SouthWestCell.GetNorthEastCell(this.Size);
            }
        }

        /// <summary>
        /// Derived corners are recomputed from SouthWestCell and Size on each read and are excluded
        /// from serialization.
        /// </summary>
        [IgnoreDataMember]
        public VereinsgelaendeVector NorthWestCell
        {
            get
            {
                return this.SouthWestCell.GetNorthWestCell(this.Size);
            }
        }

        [IgnoreDataMember]
        public VereinsgelaendeVector SouthEastCell
        {
            get
            {
                return this.SouthWestCell.GetSouthEastCell(this.Size);
            }
        }

        /// <summary>
        /// Returns the Center position of the sektor.
        /// </summary>
        public VereinsgelaendeVector Center
        {
            get
            {
                // Unlike the corner properties, Center carries no IgnoreDataMember attribute.
                return (this.Size / 2) + this.SouthWestCell;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// compares if the position(gebäude-maptentry) interesects with a reserved field of the sektor
        /// </summary>
        public bool IntersectWithReservedFields(MapEntry entry)
        {
            // A null ReservedFields is replaced with an empty list on the object itself. With no
            // reserved fields, the result is false.
            this.ReservedFields = this.ReservedFields ?? new List<VereinsgelaendeReservedField>();
            for (int i = 0; i < this.ReservedFields.Count; i++)
            {
                VereinsgelaendeReservedField reservedField = this.ReservedFields[i];
                // A reserved field's corners come from its SouthWestCell and Size and are compared
                // with the entry's corners; the first overlap returns true.
                if (VereinsgelaendeVector.Intersects(reservedField.SouthWestCell, reservedField.SouthWestCell.GetNorthEastCell(reservedField.Size), entry.SouthWestCell, entry.NorthEastCell))
                {
                    return true;
                }
            }

            return false;
        }

        public bool CellLiesInSektor(VereinsgelaendeVector cell)
        {
            // The corners are passed counterclockwise, starting at the southwest.
            return VereinsgelaendeVector.CellLiesInArea(this.SouthWestCell, this.SouthEastCell, this.NorthEastCell, this.NorthWestCell, cell);
        }
        #endregion
    }
}
