/*
 * Wraps a VerschiebenGebauedeRequest and binds IGebaeudeProxy.VerschiebeGebaeude with a bool
 * callback. Of the commands here, only this one also passes a hasError predicate, plus a fixed
 * false, to BackendCommand.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class MoveBuildingCommand : BackendCommand<VerschiebenGebauedeRequest, bool>
    {
        public MoveBuildingCommand(VerschiebenGebauedeRequest request, Action<bool> callback, Func<bool, bool> hasError)
            : base(request, IoC.Get<IGebaeudeProxy>().VerschiebeGebaeude, callback, hasError, false)
        {
        }
    }
}
