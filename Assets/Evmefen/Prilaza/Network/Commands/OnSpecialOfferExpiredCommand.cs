/*
 * Passes a store id string to ISpecialOfferProxy.OnSpecialOfferExpired, with a bool callback. The
 * proxy is resolved from IoC at construction.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class OnSpecialOfferExpiredCommand : BackendCommand<string, bool>
    {
        public OnSpecialOfferExpiredCommand(string storeId, Action<bool> callback)
            : base(storeId, IoC.Get<ISpecialOfferProxy>().OnSpecialOfferExpired, callback)
        {
        }
    }
}
