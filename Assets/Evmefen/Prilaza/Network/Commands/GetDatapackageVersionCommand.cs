/*
 * Request-free command bound to IDataProxy.GetVersion; its callback takes an EvmefenVersion. The
 * proxy is taken from IoC at construction.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class GetDatapackageVersionCommand : BackendCommand<EvmefenVersion>
    {
        public GetDatapackageVersionCommand(Action<EvmefenVersion> callback)
            : base(IoC.Get<IDataProxy>().GetVersion, callback)
        {
        }
    }
}
