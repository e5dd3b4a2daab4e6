using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface ITrackingRepository
    {
        /// <summary>
        /// Raise and Reduce take the same type-and-amount pair.
        /// </summary>
        void RaiseResourcesSpend(ResourceType type, int amount);

        void ReduceResourcesSpend(ResourceType type, int amount);
        
        void SetCache(Tracking trackingData);

        int GetTrackingResource(ResourceType type);
    }
}
