/*
 * Sends a ChangeFussballspielerAufstellungRequest to IWeltpokalProxy.SetWeltpokalAufstellung as a
 * backend command. The proxy is resolved through IoC at construction, and the callback receives
 * the SetAufstellungResult.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class SetWeltpokalAufstellungCommand : BackendCommand<ChangeFussballspielerAufstellungRequest, SetAufstellungResult>
    {
        public SetWeltpokalAufstellungCommand(ChangeFussballspielerAufstellungRequest request, Action<SetAufstellungResult> callback)
            : base(request, IoC.Get<IWeltpokalProxy>().SetWeltpokalAufstellung, callback)
        {
        }
    }
}
