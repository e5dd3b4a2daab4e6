/*
 * Wraps a TrackingRequest and binds ITrackingProxy.RaiseSpendResources, with a bool callback. The
 * proxy is taken from IoC when the command is constructed.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class RaiseTrackingResourcesCommand : BackendCommand<TrackingRequest, bool>
    {
        public RaiseTrackingResourcesCommand(TrackingRequest request, Action<bool> callback)
            : base(request, IoC.Get<ITrackingProxy>().RaiseSpendResources, callback)
        {
        }
    }
}
