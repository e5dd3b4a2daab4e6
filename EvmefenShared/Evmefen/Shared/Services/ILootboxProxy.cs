/*
 * Both calls yield LootboxContent through the callback. Claim selects one by its long instanceId,
 * while GetLastClublevelup takes no key.
 */
using System;
using Evmefen.Shared.Rest;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Shared.Services
{
    public interface ILootboxProxy
    {
        void Claim(long instanceId, Action<Response<LootboxContent>> callback);
        void GetLastClublevelup(Action<Response<LootboxContent>> callback);
    }
}
