/*
 * Takes an item id as a long and binds IIngameShopProxy.BuyZwischenItem, with a bool callback. The
 * proxy is resolved at construction.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands.IngameShop
{
    public class BuyZwischenItemCommand : BackendCommand<long, bool>
    {
        public BuyZwischenItemCommand(long zwischenItemId, Action<bool> callback)
            : base(zwischenItemId, IoC.Get<IIngameShopProxy>().BuyZwischenItem, callback)
        {
        }
    }
}
