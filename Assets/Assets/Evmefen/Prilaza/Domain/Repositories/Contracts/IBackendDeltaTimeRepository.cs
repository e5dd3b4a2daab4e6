/*
 * Contract that caches a server UTC time and applies Normalize to backend times.
 */
using System;

namespace Assets.Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IBackendDeltaTimeRepository
    {
        void SetCache(DateTime serverTimeInUtc);

        DateTime Normalize(DateTime backendTime);
    }
}
