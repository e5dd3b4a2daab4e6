/*
 * Fetches a Spielbericht by its Guid and delivers it through the callback's Response.
 */
using Evmefen.Shared.Entities;
using Evmefen.Shared.Rest;
using System;

namespace Evmefen.Shared.Services
{
    public interface IMatchProxy
    {
        void GetSpielbericht(Guid spielberichtId, Action<Response<Spielbericht>> callback);
    }
}
