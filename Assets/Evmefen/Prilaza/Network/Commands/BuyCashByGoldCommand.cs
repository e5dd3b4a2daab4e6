/*
 * Takes the needed cash as a Resource and binds IResourcesProxy.BuyNeededCashByGold; its callback
 * takes a List<Resource>. The proxy is resolved from IoC when the command is constructed.
 */
using System;
using System.Collections.Generic;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class BuyCashByGoldCommand : BackendCommand<Resource, List<Resource>>
    {
        public BuyCashByGoldCommand(Resource neededCash, Action<List<Resource>> callback)
            : base(neededCash, IoC.Get<IResourcesProxy>().BuyNeededCashByGold, callback)
        {
        }
    }
}
