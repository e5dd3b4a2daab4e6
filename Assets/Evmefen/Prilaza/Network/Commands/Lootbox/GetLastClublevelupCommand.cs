/*
 * Request-free command bound to ILootboxProxy.GetLastClublevelup. ClublevelRepository queues it
 * after a level-up and builds the cached reward from the LootboxContent passed to its callback.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Prilaza.Network.Commands.Lootbox
{
    public class GetLastClublevelupCommand : BackendCommand<LootboxContent>
    {
        public GetLastClublevelupCommand(Action<LootboxContent> callback)
            : base(IoC.Get<ILootboxProxy>().GetLastClublevelup, callback)
        {
        }
    }
}
