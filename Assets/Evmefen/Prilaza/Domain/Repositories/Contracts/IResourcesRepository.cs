/*
 * Contract holding an int amount per ResourceType, which is set, read, raised, reduced and
 * refreshed, with affordability checks. GetNeededCash and BuyNeededCashByGold take a cost, and the
 * latter reports success through a bool callback.
 */
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using System;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IResourcesRepository
    {
        void SetCache(ResourceType resource, int amount);

        int Get(ResourceType resource);

        bool HasEnough(ResourceType resource, int amount);

        void Raise(ResourceType resource, int amount);

        void Reduce(ResourceType resource, int amount);

        void Refresh(Action callback);

        void Refresh();

        /// <summary>
        /// This overload takes a Resource object instead of a type and amount pair.
        /// </summary>
        bool HasEnough(Resource resource);

        int GetNeededCash(int cost);

        void BuyNeededCashByGold(Resource cost, Action<bool> successCallback);

        bool IsInitialized(ResourceType resource);
    }
}
