/*
 * Contract over a MapState cache that places and moves Gebaeude entries at VereinsgelaendeVector
 * positions.
 */
using System;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IVereinsgelaendeRepository
    {
        /// <summary>
        /// Returns a bool immediately and also delivers the MapEntry through the callback.
        /// </summary>
        bool Build(Gebaeude gebaeude, VereinsgelaendeVector position, Action<MapEntry> callback);

        void SetCache(MapState vereinsgelaende);

        MapEntry AddMapEntry(long instanceId, Gebaeude gebaeude, VereinsgelaendeVector position);

        MapState GetMapState();

        void Move(long gebaeudeInstanceId, VereinsgelaendeVector southWestCell, Action<bool> action);
    }
}
