/*
 * Builds a server info request from the stored guest device id, the app version and the cached
 * data package version. It queues the request on the command pipeline, and the response goes
 * straight to the caller's callback.
 */
using System;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Prilaza.Platform;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Command;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using UnityEngine;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public class ServerInfoRepository : IServerInfoRepository
    {
        public void GetServerInfoResponse(Action<ServerInfoResponse> callback)
        {
            var datapackageCache = IoC.Get<IDataPackageRepository>().GetCache();

            var request = new ServerInfoRequest();

            var guestAuth = IoC.Get<IPritatorPlayerPrefs>().GetGuestAuth();
            // The device id is set only when guest auth exists with a non-empty id; otherwise the
            // request keeps its default.
            if (guestAuth != null && !string.IsNullOrEmpty(guestAuth.DeviceId))
            {
                request.DeviceId = guestAuth.DeviceId;
            }

            request.ClientVersion = IoC.Get<IApp>().GetVersion();

            // Without a cached data package the version field is left unset.
            if (datapackageCache != null)
            {
                request.DatapackageVersion = datapackageCache.DataPackageVersion;
                Debug.Log($"Datapackage cached version: {request.DatapackageVersion}");
            }
            else
            {
                Debug.Log("Datapackage is not cached.");
            }

            IoC.Get<ICommandPipeline>().Add(new GetServerInfoCommand(request, callback));
        }
    }
}
