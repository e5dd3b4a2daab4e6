/*
 * Request-free command bound to ISpecialOfferProxy.GetLastSpecialOfferPurchase, with a callback
 * typed for a SpecialOfferPurchase. IoC supplies the proxy when the command is constructed.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities.SpecialOffers;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class GetLastSpecialOfferPurchaseCommand : BackendCommand<SpecialOfferPurchase>
    {
        public GetLastSpecialOfferPurchaseCommand(Action<SpecialOfferPurchase> callback)
            : base(IoC.Get<ISpecialOfferProxy>().GetLastSpecialOfferPurchase, callback)
        {
        }
    }
}
