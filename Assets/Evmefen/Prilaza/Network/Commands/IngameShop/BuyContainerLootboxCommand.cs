/*
 * Passes an IngameShopContainerFreischaltung to IIngameShopProxy.BuyContainerLootbox.
 * BuyContainerCommand takes the same input, but here the callback takes LootboxContent instead of
 * a bool. The proxy is resolved at construction.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Prilaza.Network.Commands.IngameShop
{
    public class BuyContainerLootboxCommand : BackendCommand<IngameShopContainerFreischaltung, LootboxContent>
    {
        public BuyContainerLootboxCommand(IngameShopContainerFreischaltung containerFreischaltung, Action<LootboxContent> callback)
            : base(containerFreischaltung, IoC.Get<IIngameShopProxy>().BuyContainerLootbox, callback)
        {
        }
    }
}
