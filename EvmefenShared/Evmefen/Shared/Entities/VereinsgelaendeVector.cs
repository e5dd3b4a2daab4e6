using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    /// <summary>
    /// A cell (or a size in cells) on the Vereinsgelaende. X goes east, Y goes north.
    /// </summary>
    [Serializable]
    [DataContract]
    public class VereinsgelaendeVector
    {
        /// <summary>
        /// Parameterless form leaves X and Y at 0.
        /// </summary>
        public VereinsgelaendeVector()
        {
        }

        public VereinsgelaendeVector(int x, int y)
        {
            X = x;
            Y = y;
        }

        [DataMember]
        public int X { get; set; }

        [DataMember]
        public int Y { get; set; }

        /// <summary>
        /// Each of these four returns a new instance, so a caller may change X or Y without
        /// affecting later callers.
        /// </summary>
        public static VereinsgelaendeVector up
        {
            get { return new VereinsgelaendeVector(0, 1); }
        }

        public static VereinsgelaendeVector down
        {
            get { return new VereinsgelaendeVector(0, -1); }
        }

        public static VereinsgelaendeVector left
        {
            get { return new VereinsgelaendeVector(-1, 0); }
        }

        public static VereinsgelaendeVector right
        {
            get { return new VereinsgelaendeVector(1, 0); }
        }

        public static VereinsgelaendeVector operator +(VereinsgelaendeVector a, VereinsgelaendeVector b)
        {
            return new VereinsgelaendeVector(a.X + b.X, a.Y + b.Y);
        }

        /// <summary>
        /// Integer division truncates toward zero, e.g. (5, -3) / 2 gives (2, -1); a divisor of 0
        /// throws DivideByZeroException.
        /// </summary>
        public static VereinsgelaendeVector operator /(VereinsgelaendeVector a, int divisor)
        {
            return new VereinsgelaendeVector(a.X / divisor, a.Y / divisor);
        }

        /// <summary>
        /// returns the North East Cell of an area of the given size, which starts at this (South West) cell.
        /// </summary>
        public VereinsgelaendeVector GetNorthEastCell(VereinsgelaendeVector size)
        {
            // Both ends count as inside the area, e.g. start (2, 3) with size (4, 2) gives (5, 4).
            return new VereinsgelaendeVector(X + size.X - 1, Y + size.Y - 1);
        }

        public VereinsgelaendeVector GetNorthWestCell(VereinsgelaendeVector size)
        {
            return new VereinsgelaendeVector(X, Y + size.Y - 1);
        }

        public VereinsgelaendeVector GetSouthEastCell(VereinsgelaendeVector size)
        {
            return new VereinsgelaendeVector(X + size.X - 1, Y);
        }

        /// <summary>
        /// compares if the area a (South West to North East Cell) intersects with the area b.
        /// </summary>
        public static bool Intersects(VereinsgelaendeVector southWestA, VereinsgelaendeVector northEastA, VereinsgelaendeVector southWestB, VereinsgelaendeVector northEastB)
        {
            // All bounds are inclusive, so areas that only share an edge cell count as
            // intersecting.
            return southWestA.X <= northEastB.X && southWestB.X <= northEastA.X && southWestA.Y <= northEastB.Y && southWestB.Y <= northEastA.Y;
        }

        public static bool CellLiesInArea(VereinsgelaendeVector southWest, VereinsgelaendeVector southEast, VereinsgelaendeVector northEast, VereinsgelaendeVector northWest, VereinsgelaendeVector cell)
        {
            // Only southWest, southEast and northWest are compared; bounds are inclusive.
            return cell.X >= southWest.X && cell.X <= southEast.X && cell.Y >= southWest.Y && cell.Y <= northWest.Y;
        }

        public override string ToString()
        {
            // Formats as "3, 4".
            return X + ", " + Y;
        }
    }
}
