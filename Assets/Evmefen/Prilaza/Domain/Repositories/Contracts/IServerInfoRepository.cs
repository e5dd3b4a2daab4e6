/*
 * Single call that delivers a ServerInfoResponse through a callback, not as a return value.
 */
using System;
using Evmefen.Shared.RestEntity;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IServerInfoRepository
    {
        void GetServerInfoResponse(Action<ServerInfoResponse> callback);
    }
}
