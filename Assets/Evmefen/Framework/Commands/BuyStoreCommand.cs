/*
 * Packs an in-game shop container buy request into a backend command, which calls the shop proxy's
 * BuyContainerStore and answers through the callback.
 */
using System;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Framework.Commands
{
    public class BuyStoreCommand : BackendCommand<IngameShopContainerBuyRequest, IngameShopContainerBuyResult>
    {
        /// <summary>
        /// The shop proxy is resolved from IoC when the command is constructed.
        /// </summary>
        public BuyStoreCommand(IngameShopContainerBuyRequest buyRequest, Action<IngameShopContainerBuyResult> callback)
            : base(buyRequest, IoC.Get<IIngameShopProxy>().BuyContainerStore, callback)
        {
        }
    }
}
