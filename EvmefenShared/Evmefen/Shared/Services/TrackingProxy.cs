/*
 * Client for tracking endpoints; the raise and reduce calls send the same TrackingRequest shape to
 * different paths, and GetTrackingResource returns that shape for one ResourceType.
 */
namespace Evmefen.Shared.Services
{
	using Evmefen.Shared.Enums;
	using Evmefen.Shared.Rest;
	using Evmefen.Shared.RestEntity;
	using System;

	public class TrackingProxy : BackendProxy, ITrackingProxy
	{
		public void RaiseSpendResources(TrackingRequest request, Action<Response<bool>> callback)
		{
			this.SendRequest("/Tracking/RaiseSpendResources", request, callback);
		}

		public void ReduceSpendResources(TrackingRequest request, Action<Response<bool>> callback)
		{
			this.SendRequest("/Tracking/ReduceSpendResources", request, callback);
		}

		public void GetTrackingResource(ResourceType type, Action<Response<TrackingRequest>> callback)
		{
			// The ResourceType enum is serialized as the JSON body.
			this.SendRequest("/Tracking/GetTrackingResource", type, callback);
		}
	}
}
