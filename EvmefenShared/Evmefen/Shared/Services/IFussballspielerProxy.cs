/*
 * Player service calls: promoting a player by id and upgrading an ability, each reporting a
 * boolean response through a callback.
 */
using System;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Rest;

namespace Evmefen.Shared.Services {
    public interface IFussballspielerProxy {
        void Aufsteigen(Guid fussballspielerId, Action<Response<bool>> callback);
        void FaehigkeitAufwerten(FaehigkeitAufwertenRequest request, Action<Response<bool>> callback);
    }
}
