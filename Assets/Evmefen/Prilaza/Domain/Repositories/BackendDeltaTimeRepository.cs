using System;
using Assets.Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Framework.Platform;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public class BackendDeltaTimeRepository : IBackendDeltaTimeRepository
    {
        // Wie weit die Uhr des Backends der des Clients voraus ist
        private static readonly Cache<TimeSpan> Delta = new Cache<TimeSpan>();

        public void SetCache(DateTime serverTimeInUtc)
        {
            // Positive when the backend clock runs ahead of the client's.
            Delta.Data = serverTimeInUtc - DateTime.UtcNow;
        }

        /// <summary>
        /// Rechnet eine Zeit des Backends in die Zeit des Clients um; eine nicht gesetzte Zeit (DateTime.MinValue) bleibt es.
        /// </summary>
        public DateTime Normalize(DateTime backendTime)
        {
            // Example: with the backend 5 seconds ahead, 12:00:05 becomes 12:00:00.
            return backendTime == DateTime.MinValue ? backendTime : backendTime - Delta.Data;
        }
    }
}
