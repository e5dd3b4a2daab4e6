/*
 * Fetches the Inventar through the inherited SendRequest, sending string.Empty because the call
 * takes no argument.
 */
using System;
using Evmefen.Shared.Rest;
using Evmefen.Shared.Entities;


namespace Evmefen.Shared.Services 
{
    public class InventarProxy : BackendProxy, IInventarProxy
    {
        public void GetInventar(Action<Response<Inventar>> callback)
        {
            SendRequest("/Inventar/GetInventar", string.Empty, callback);
        }
		
    }
}
