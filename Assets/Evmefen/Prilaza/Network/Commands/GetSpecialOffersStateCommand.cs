/*
 * Request-free command bound to ISpecialOfferProxy.GetSpecialOffersState, with a callback typed
 * for a SpecialOffersState. IoC supplies the proxy at construction.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities.SpecialOffers;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class GetSpecialOffersStateCommand : BackendCommand<SpecialOffersState>
    {
        public GetSpecialOffersStateCommand(Action<SpecialOffersState> callback)
            : base(IoC.Get<ISpecialOfferProxy>().GetSpecialOffersState, callback)
        {
        }
    }
}
