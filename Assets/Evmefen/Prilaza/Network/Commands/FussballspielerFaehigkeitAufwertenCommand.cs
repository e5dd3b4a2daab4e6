/*
 * Carries a FaehigkeitAufwertenRequest to IFussballspielerProxy.FaehigkeitAufwerten; the callback
 * takes a bool. The proxy is resolved through IoC while the command is being constructed.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class FussballspielerFaehigkeitAufwertenCommand : BackendCommand<FaehigkeitAufwertenRequest, bool>
    {
        public FussballspielerFaehigkeitAufwertenCommand(FaehigkeitAufwertenRequest request, Action<bool> callback)
            : base(request, IoC.Get<IFussballspielerProxy>().FaehigkeitAufwerten, callback)
        {
        }
    }
}
