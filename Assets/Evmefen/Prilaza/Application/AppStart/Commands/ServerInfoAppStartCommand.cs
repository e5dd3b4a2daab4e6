/*
 * Startup step that fetches server info and checks the client against the minimum client version.
 * From that it decides whether the app must update, should switch to the second login server, must
 * show maintenance, or may cache the data package and finish. All of this runs in the response
 * callback, which runs again after a server switch.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform.Settings;
using Evmefen.Framework.Platform;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using System.Collections;
using UnityEngine;

namespace Evmefen.Prilaza.Application.AppStart.Commands
{
	public class ServerInfoAppStartCommand : AppStartCommand
	{
		public const string Name = "ServerInfoCommand";
		
		public ServerInfoAppStartCommand() : base(Name, false)
		{
			BucketCount = 10;
		}
		
		public override IEnumerator Execute()
		{
			startTime = Time.time;

			IoC.Get<IServerInfoRepository>().GetServerInfoResponse(GetServerInfoResponseCallback);

			yield return WaitForIsDone();
		}

		private void GetServerInfoResponseCallback(ServerInfoResponse serverInfoResponse)
		{
			var currentVersion = IoC.Get<IApp>().GetVersion();

			if (serverInfoResponse.DataPackage == null)
			{
				Debug.Log("ServerInfo respronse: Datapackage invalid using the chached data");
			}

			// When the response has no data package, the minimum version comes from the cached
			// client configuration.
			var versionToCheck = serverInfoResponse.DataPackage != null ? serverInfoResponse.DataPackage.ClientMetadataKonfiguration.MinClientVersion : IoC.Get<IDataPackageRepository>().GetClientMetadataKonfiguration().MinClientVersion;
			
			Debug.Log("Current Version: " + currentVersion);
			Debug.Log("Required Version: " + versionToCheck);

			// Only the last branch sets IsDone. For example, app 2.3.0 against required 2.1.5 has
			// a higher minor, so the login server URL is switched and the request repeated. App
			// 2.1.7 against 2.1.5 goes on to the maintenance check.
			if (currentVersion < versionToCheck)
			{
				AppStartWorkflow.ShowPromptPopupForUpdate();
			}
            else if (currentVersion.Major > versionToCheck.Major || (currentVersion.Major == versionToCheck.Major && currentVersion.Minor > versionToCheck.Minor))
            {
                Debug.Log("Redirecting url");
                IoC.Get<IServerUrls>().SetServerUrl(GameSettings.Global.LoginServer2Url, false);
				IoC.Get<IServerInfoRepository>().GetServerInfoResponse(GetServerInfoResponseCallback);
            }
			else if (serverInfoResponse.MaintenanceInfo != null)
			{
				AppStartWorkflow.ShowPromptPopupForMaintenance(serverInfoResponse.MaintenanceInfo);
			}
			else
			{
				Debug.Log("Caching Datapackage");
				if(serverInfoResponse.DataPackage != null)
				{
					IoC.Get<IDataPackageRepository>().SetCache(serverInfoResponse.DataPackage);
				}
				IsDone = true;
			}
		}
	}
}
