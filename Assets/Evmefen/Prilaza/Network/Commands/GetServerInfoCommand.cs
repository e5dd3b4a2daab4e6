/*
 * Wraps a ServerInfoRequest and binds IServerInfoProxy.GetServerInfo, with a callback that takes a
 * ServerInfoResponse. The proxy is looked up through IoC at construction.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class GetServerInfoCommand : BackendCommand<ServerInfoRequest, ServerInfoResponse>
    {
        public GetServerInfoCommand(ServerInfoRequest request, Action<ServerInfoResponse> callback)
            : base(request, IoC.Get<IServerInfoProxy>().GetServerInfo, callback)
        {
        }
    }
}
