/*
 * A single call hands an Inventar to the callback, wrapped in a Response.
 */
using Evmefen.Shared.Entities;
using Evmefen.Shared.Rest;
using System;

namespace Evmefen.Shared.Services
{
    public interface IInventarProxy
    {
        void GetInventar(Action<Response<Inventar>> callback);
    }
}
