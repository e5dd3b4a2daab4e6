/*
 * Resources can be read either as the full Resource list or as a single int amount selected by
 * ResourceType.
 */
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Rest;
using System;
using System.Collections.Generic;

namespace Evmefen.Shared.Services
{
    public interface IResourcesProxy
    {
        void GetResources(Action<Response<List<Resource>>> callback);
        void GetResource(ResourceType type, Action<Response<int>> callback);
        /// <summary>
        /// It takes one Resource as input and answers with a List of Resource through the callback.
        /// </summary>
        void BuyNeededCashByGold(Resource neededCash, Action<Response<List<Resource>>> callback);
    }
}
