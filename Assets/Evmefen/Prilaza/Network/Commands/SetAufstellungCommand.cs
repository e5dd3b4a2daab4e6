/*
 * Wraps a ChangeFussballspielerAufstellungRequest and binds ITeamProxy.SetAufstellung, with a
 * callback that takes a SetAufstellungResult. The proxy is resolved from IoC at construction.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class SetAufstellungCommand : BackendCommand<ChangeFussballspielerAufstellungRequest, SetAufstellungResult>
    {
        public SetAufstellungCommand(ChangeFussballspielerAufstellungRequest request, Action<SetAufstellungResult> callback)
            : base(request, IoC.Get<ITeamProxy>().SetAufstellung, callback)
        {
        }
    }
}
