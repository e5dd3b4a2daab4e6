/*
 * Request-free command bound to IDataProxy.GetPackage, with a callback that takes a string. The
 * proxy is resolved at construction.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class GetDataPackageCommand : BackendCommand<string>
    {
        public GetDataPackageCommand(Action<string> callback)
            : base(IoC.Get<IDataProxy>().GetPackage, callback)
        {
        }
    }
}
