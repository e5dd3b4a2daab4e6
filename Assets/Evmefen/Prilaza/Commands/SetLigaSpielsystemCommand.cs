/*
 * Backend command that sends a ChangeLigaSpielsystemRequest through the league proxy's
 * SetLigaSpielsystem and expects a SetSpielsystemResult for the callback; the proxy is resolved at
 * construction.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Commands
{
    public class SetLigaSpielsystemCommand : BackendCommand<ChangeLigaSpielsystemRequest, SetSpielsystemResult>
    {
        public SetLigaSpielsystemCommand(ChangeLigaSpielsystemRequest request, Action<SetSpielsystemResult> callback)
            : base(request, IoC.Get<ILigaProxy>().SetLigaSpielsystem, callback)
        {
        }
    }
}
