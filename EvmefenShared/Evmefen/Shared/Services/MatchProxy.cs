/*
 * Loads a Spielbericht by its Guid through the inherited SendRequest on the /Match/GetSpielbericht
 * route.
 */
using System;
using Evmefen.Shared.Rest;
using Evmefen.Shared.Entities;


namespace Evmefen.Shared.Services 
{
    public class MatchProxy : BackendProxy, IMatchProxy
    {
        public void GetSpielbericht(Guid spielberichtId, Action<Response<Spielbericht>> callback)
        {
            SendRequest("/Match/GetSpielbericht", spielberichtId, callback);
        }
		
    }
}
