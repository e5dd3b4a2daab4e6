/*
 * Tracks which sektoren are unlocked and where each building instance sits on the grounds. IsFree
 * is the central placement check: each corner of a footprint must lie in an unlocked sektor, the
 * footprint must miss reserved fields, and it must not overlap another instance. Verschieben and
 * both FindFreeSpaceBySize overloads build candidate MapEntry values and run them through IsFree.
 * Adding and removing entries only edit the MapEntries list. Add does not check space itself, so
 * callers test placement first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class MapState
    {
        public MapState()
        {
            AvailableSektoren = new List<long>();
            MapEntries = new List<MapEntry>();
        }

        [DataMember]
        public List<long> AvailableSektoren { get; set; }

        [DataMember]
        public List<MapEntry> MapEntries { get; set; }

        /// <summary>
        /// All four corners must each lie in some sektor whose Id is in AvailableSektoren;
        /// different corners may fall in different sektoren. Sektoren not in that list are skipped
        /// entirely.
        /// </summary>
        public bool IsFree(MapEntry newCellPosition, Vereinsgelaende vereinsgelaende)
        {
            bool isSouthWestFree = false;
            bool isNorthWestFree = false;
            bool isNorthEastFree = false;
            bool isSouthEastFree = false;
            foreach(VereinsgelaendeSektor vereinsgelaendeSektor in vereinsgelaende.Sektoren)
            {
                if (!AvailableSektoren.Contains(vereinsgelaendeSektor.Id))
                    continue;

                // Once a corner is found it is not tested again, so later sektoren only look for
                // the corners that are still unresolved.
                if (!isSouthWestFree)
                {
                    if(vereinsgelaendeSektor.CellLiesInSektor(newCellPosition.SouthWestCell))
                        isSouthWestFree = true;
                }
                if (!isNorthWestFree)
                {
                    if (vereinsgelaendeSektor.CellLiesInSektor(newCellPosition.NorthWestCell))
                        isNorthWestFree = true;
                }
                if (!isNorthEastFree)
                {
                    if (vereinsgelaendeSektor.CellLiesInSektor(newCellPosition.NorthEastCell))
                        isNorthEastFree = true;
                }
                if (!isSouthEastFree)
                {
                    if (vereinsgelaendeSektor.CellLiesInSektor(newCellPosition.SouthEastCell))
                        isSouthEastFree = true;
                }
                // The reserved-field test runs for every available sektor visited, including the
                // one where the last corner is found. A hit rejects the position at once.
                if (vereinsgelaendeSektor.IntersectWithReservedFields(newCellPosition))
                    return false;

                if (isSouthWestFree && isNorthWestFree && isNorthEastFree && isSouthEastFree)
                    break;
            }

            if (!isSouthWestFree || !isNorthWestFree || !isNorthEastFree || !isSouthEastFree)
                return false;

            // Entries with the same InstanceId are ignored, so a building being moved does not
            // collide with its own current footprint.
            if (MapEntries.Any(cell => newCellPosition.InstanceId != cell.InstanceId && newCellPosition.Intersects(cell)))
                return false;


            return true;
        }

        /// <summary>
        /// Removes only the first entry with this id; an unknown id is a no-op.
        /// </summary>
        public void RemoveMapEntryById(long instanceId)
        {
            MapEntry toRemove = MapEntries.FirstOrDefault(x => x.InstanceId == instanceId);
            if (toRemove == null)
                return;

            MapEntries.Remove(toRemove);
        }

        public void AddMapEntry(long gebaeudeInstanceId, VereinsgelaendeVector southWestPosition, VereinsgelaendeVector size)
        {
            MapEntries.Add(new MapEntry()
            {
                InstanceId = gebaeudeInstanceId,
                SouthWestCell = southWestPosition,
                Size = size
            });
        }

        public void AddMapEntry(MapEntry mapEntry)
        {
            MapEntries.Add(mapEntry);
        }

        /// <summary>
        /// Returns false and changes nothing if the id is unknown or the target is not free. On
        /// success the old entry is replaced by a new object, so it moves to the end of MapEntries.
        /// </summary>
        public bool Verschieben(long instanceId, VereinsgelaendeVector newCellPosition, Vereinsgelaende vereinsgelaende)
        {
            MapEntry mapEntry = GetEntry(instanceId);
            if (mapEntry == null)
                return false;

            // The candidate keeps the original InstanceId, so the overlap test in IsFree skips the
            // building's own present position.
            MapEntry freeSpaceSearch = new MapEntry()
            {
                InstanceId = mapEntry.InstanceId,
                Size =mapEntry.Size,
                SouthWestCell = newCellPosition
            };
            if (!IsFree(freeSpaceSearch, vereinsgelaende))
                return false;
                        
            RemoveMapEntryById(instanceId);
            AddMapEntry(new MapEntry()
            {
                InstanceId =instanceId,
                Size =mapEntry.Size,
                SouthWestCell =newCellPosition
            });
            return true;
        }

        /// <summary>
        /// Searches outward in square rings around the first sektor's Center, and returns the first
        /// free footprint position or null. The same MapEntry object is reused, and its
        /// SouthWestCell is updated before each IsFree call. The search stops once number reaches
        /// the first sektor's cell count, so a 10 by 10 sektor allows about 100 probes.
        /// </summary>
        public MapEntry FindFreeSpaceBySize(VereinsgelaendeVector gebaeudeSize, Vereinsgelaende vereinsgelaende)
        {
            VereinsgelaendeSektor sektor = vereinsgelaende.Sektoren.First();
            VereinsgelaendeVector center = sektor.Center;

            int number = 0;
            int maxSize = sektor.Size.X * sektor.Size.Y;
            int layer = 0;
            VereinsgelaendeVector end = new VereinsgelaendeVector();
            MapEntry mapEntry = new MapEntry();
            mapEntry.Size = gebaeudeSize;
            do
            {
                // Ring side length is 1 + 2 × layer. Layer 0 gives 1, so only the center is
                // tested, because every inner loop runs zero times. Layer 1 gives 3.
                end.X = end.Y = 1 + 2 * layer;
                // Each ring starts at its corner center + (layer, layer). With layer 1 the start
                // is center + (1,1), then two steps each down, left, up and right walk the ring,
                // and the last step lands back on the starting corner.
                VereinsgelaendeVector cellPosition = center + new VereinsgelaendeVector(layer, layer);
                mapEntry.SouthWestCell = cellPosition;

                number++;
                if (IsFree(mapEntry, vereinsgelaende))
                {                    
                    return mapEntry;
                }

                for (int i = end.Y - 2; i >= 0; i--)
                {
                    cellPosition += VereinsgelaendeVector.down;
                    mapEntry.SouthWestCell = cellPosition;
                    if (IsFree(mapEntry, vereinsgelaende))
                    {
                        return mapEntry;
                    }
                    number++;
                }
                for (int i = end.X - 2; i >= 0; i--)
                {
                    cellPosition += VereinsgelaendeVector.left;
                    mapEntry.SouthWestCell = cellPosition;
                    if (IsFree(mapEntry, vereinsgelaende))
                    {
                        return mapEntry;
                    }
                    number++;
                }
                for (int i = 1; i < end.Y; i++)
                {
                    cellPosition += VereinsgelaendeVector.up;
                    mapEntry.SouthWestCell = cellPosition;
                    if (IsFree(mapEntry, vereinsgelaende))
                    {
                        return mapEntry;
                    }
                    number++;
                }
                for (int i = 1; i < end.X; i++)
                {
                    cellPosition += VereinsgelaendeVector.right;
                    mapEntry.SouthWestCell = cellPosition;
                    if (IsFree(mapEntry, vereinsgelaende))
                    {
                        return mapEntry;
                    }
                    number++;
                }
                layer++;
            } while (number < maxSize);
            return null;
        }

        /// <summary>
        /// Searches a temporary single-sektor Vereinsgelaende first, built from desiredSize and
        /// desiredSouthWestPosition, and falls back to the full search when that finds nothing.
        /// </summary>
        public MapEntry FindFreeSpaceBySize(VereinsgelaendeVector gebaeudeSize, Vereinsgelaende fullVereinsgelaende, VereinsgelaendeVector desiredSize, VereinsgelaendeVector desiredSouthWestPosition)
        {
            Vereinsgelaende vereinsgelaende = new Vereinsgelaende();
            VereinsgelaendeSektor fullSektor = fullVereinsgelaende.Sektoren.First();
            VereinsgelaendeSektor sektor = new VereinsgelaendeSektor();   
            sektor.Size = desiredSize; 
            sektor.SouthWestCell = desiredSouthWestPosition;
            // The temporary sektor takes over the full sektor's reserved fields and Id. The Id
            // matters because IsFree skips any sektor whose Id is not in AvailableSektoren.
            sektor.ReservedFields = fullSektor.ReservedFields;
            sektor.Id = fullSektor.Id;
            vereinsgelaende.Sektoren.Add(sektor);
            MapEntry freeSpace = FindFreeSpaceBySize(gebaeudeSize, vereinsgelaende);
            if (freeSpace != null)
                return freeSpace;


            return FindFreeSpaceBySize(gebaeudeSize, fullVereinsgelaende);
        }

        public MapEntry GetEntry(long instanceId)
        {
            return MapEntries.FirstOrDefault(x => x.InstanceId == instanceId);
        }
    }
}
