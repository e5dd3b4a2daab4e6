/*
 * Requests the version and the package from the Data routes. Each call sends string.Empty as the
 * payload and hands its callback to the inherited SendRequest.
 */
using System;
using Evmefen.Shared.Rest;
using Evmefen.Shared.Entities;


namespace Evmefen.Shared.Services 
{
    public class DataProxy : BackendProxy, IDataProxy
    {
        public void GetVersion(Action<Response<EvmefenVersion>> callback)
        {
            SendRequest("/Data/GetVersion", string.Empty, callback);
        }

        public void GetPackage(Action<Response<string>> callback)
        {
            SendRequest("/Data/GetPackage", string.Empty, callback);
        }
    }
}
