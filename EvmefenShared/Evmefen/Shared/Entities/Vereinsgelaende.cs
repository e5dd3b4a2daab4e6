/*
 * Models the club grounds as a list of rectangular sectors on an integer grid. GetSize derives the
 * grid bounds from the sectors' north-east corners, and GetSektor finds the sector that contains a
 * cell. HasError checks for unique ids, a non-empty grid, positive sizes, non-negative origins and
 * positive ids. It also requires that no two sectors share a cell and that every cell in the
 * bounds is covered. It returns the first problem as a message, or an empty string when the layout
 * is valid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class Vereinsgelaende : IErrorHandling
    {
        public Vereinsgelaende()
        {
            this.Sektoren = new List<VereinsgelaendeSektor>();
        }

        [DataMember]
        public List<VereinsgelaendeSektor> Sektoren { get; set; }

        /// <summary>
        /// returns the size of the Vereinsgelaende.
        /// </summary>
        public VereinsgelaendeVector GetSize()
        {
            VereinsgelaendeVector size = new VereinsgelaendeVector();
            foreach (var sektor in this.Sektoren)
            {
                // Each axis is raised to one past the largest north-east coordinate because cells
                // are numbered from 0; a sector whose north-east cell is (4,2) makes the size at
                // least (5,3).
                if (size.X < sektor.NorthEastCell.X + 1) size.X = sektor.NorthEastCell.X + 1;
                if (size.Y < sektor.NorthEastCell.Y + 1) size.Y = sektor.NorthEastCell.Y + 1;
            }

            return size;
        }

        public VereinsgelaendeSektor GetSektor(VereinsgelaendeVector vectorInSektor)
        {
            foreach (var sektor in this.Sektoren)
            {
                // Both corners are inclusive. The first matching sector in list order wins, and
                // null is returned when no sector contains the cell.
                if (sektor.SouthWestCell.X <= vectorInSektor.X && sektor.SouthWestCell.Y <= vectorInSektor.Y && sektor.NorthEastCell.X >= vectorInSektor.X && sektor.NorthEastCell.Y >= vectorInSektor.Y)
                {
                    return sektor;
                }
            }
            return null;
        }

        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            List<long> allSektorenId = this.Sektoren.Select(x => x.Id).ToList();
            List<long> sektorenIds = allSektorenId.Distinct().ToList();
            if (allSektorenId.Count != sektorenIds.Count)
            {
                // RemoveAll returns how many entries it removed, so the first distinct id removed
                // more than once is reported, in order of first appearance.
                foreach (var id in sektorenIds)
                {
                    int countOfIds = allSektorenId.RemoveAll(x => x == id);
                    if (countOfIds > 1)
                    {
                        return "In Vereinsgelaende gibt es den Sektor mit Id " + id + " mehrmals.";
                    }
                }
            }
            var size = this.GetSize();
            // An empty sector list leaves the size below 1 and is rejected here, before the grid
            // is allocated.
            if (size.X < 1 || size.Y < 1)
            {
                return "Vereinsgelaende muss eine groeße von mind. 1 haben auf x sowie y achse.";
            }
            // Each grid cell holds the id of the sector covering it, and 0 means uncovered, which
            // is why ids of 0 or less are rejected below.
            var vereinsgelaendeFields = new int[size.X, size.Y];
            for (int x = 0; x < size.X; x++)
            {
                for (int y = 0; y < size.Y; y++)
                {
                    vereinsgelaendeFields[x, y] = 0;
                }
            }
            foreach (VereinsgelaendeSektor sektor in this.Sektoren)
            {
                // Size and origin are checked before any cell is marked, so the writes below never
                // use a negative index.
                if (sektor.Size.X <= 0 || sektor.Size.Y <= 0)
                {
                    return "Vereinsgelaende hat einen sector mit der Id " + sektor.Id + " wo die Groeße <= 0 ist.";
                }
                if (sektor.SouthWestCell.X < 0 || sektor.SouthWestCell.Y < 0)
                {
                    return "Vereinsgelaende hat einen sector mit der Id " + sektor.Id + " wo die Start Position < 0 ist.";
                }
                if (sektor.Id <= 0)
                {
                    return "Vereinsgelaende hat einen sector mit der Id " + sektor.Id + ", welche verboten ist.";
                }

                for (int x = 0; x < sektor.Size.X; x++)
                {
                    for (int y = 0; y < sektor.Size.Y; y++)
                    {
                        // Example: a sector at (2,1) with size (2,2) marks (2,1), (2,2), (3,1) and
                        // (3,2); finding a nonzero cell reports both sector ids.
                        var activePosition =  sektor.SouthWestCell + new VereinsgelaendeVector(x, y);
                        if (vereinsgelaendeFields[activePosition.X, activePosition.Y] != 0)
                        {
                            return "Vereinsgelaende hat eine ueberlappung bei (" + activePosition.ToString() + ") von den sektoren: " + vereinsgelaendeFields[activePosition.X, activePosition.Y] + " und " + sektor.Id;
                        }
                        else
                        {
                            vereinsgelaendeFields[activePosition.X, activePosition.Y] = (int)sektor.Id;
                        }
                    }
                }
            }

            // Any cell still 0 lies inside the bounding size but under no sector, so only a layout
            // that fills its whole bounding rectangle passes.
            for (int x = 0; x < size.X; x++)
            {
                for (int y = 0; y < size.Y; y++)
                {
                    if (vereinsgelaendeFields[x, y] == 0)
                    {
                        return "Vereinsgelaende an position " + new VereinsgelaendeVector(x, y) + " ist von keinem Sector ueberdeckt.";
                    }
                }
            }

            return string.Empty;
        }
    }
}
