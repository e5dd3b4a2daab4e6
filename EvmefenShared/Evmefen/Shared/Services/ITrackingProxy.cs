/*
 * Raise and Reduce both send a TrackingRequest and get back a bool. GetTrackingResource returns a
 * TrackingRequest for one ResourceType, so the same type serves as both input and result.
 */
using Evmefen.Shared.Enums;
using Evmefen.Shared.Rest;
using Evmefen.Shared.RestEntity;
using System;

namespace Evmefen.Shared.Services
{
    public interface ITrackingProxy
    {
        void RaiseSpendResources(TrackingRequest request, Action<Response<bool>> callback);
        void ReduceSpendResources(TrackingRequest request, Action<Response<bool>> callback);
        void GetTrackingResource(ResourceType type, Action<Response<TrackingRequest>> callback);
    }
}
