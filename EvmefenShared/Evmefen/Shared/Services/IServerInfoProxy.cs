/*
 * A single exchange: a ServerInfoRequest goes in, and a ServerInfoResponse comes back through the
 * callback.
 */
using Evmefen.Shared.Rest;
using Evmefen.Shared.RestEntity;
using System;

namespace Evmefen.Shared.Services
{
    public interface IServerInfoProxy
    {
        void GetServerInfo(ServerInfoRequest serverInfoRequest, Action<Response<ServerInfoResponse>> callback);
    }
}
