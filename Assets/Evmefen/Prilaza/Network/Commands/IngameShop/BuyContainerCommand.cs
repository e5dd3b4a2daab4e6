/*
 * Passes an IngameShopContainerFreischaltung to IIngameShopProxy.BuyContainer and types the
 * callback for a bool. The proxy is resolved through IoC when the command is constructed.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands.IngameShop
{
    public class BuyContainerCommand : BackendCommand<IngameShopContainerFreischaltung, bool>
    {
        public BuyContainerCommand(IngameShopContainerFreischaltung containerFreischaltung, Action<bool> callback)
            : base(containerFreischaltung, IoC.Get<IIngameShopProxy>().BuyContainer, callback)
        {
        }
    }
}
