/*
 * Request-free command bound to IResourcesProxy.GetResources, with a callback for a list of
 * Resource. The proxy is taken from IoC at construction.
 */
using System;
using System.Collections.Generic;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class GetResourcesCommand : BackendCommand<List<Resource>>
    {
        public GetResourcesCommand(Action<List<Resource>> callback)
            : base(IoC.Get<IResourcesProxy>().GetResources, callback)
        {
        }
    }
}
