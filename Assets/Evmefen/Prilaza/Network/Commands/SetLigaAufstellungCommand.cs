/*
 * Wraps a ChangeFussballspielerLigaAufstellungRequest and binds ILigaProxy.SetLigaAufstellung.
 * Unlike SetAufstellungCommand, its callback takes only a bool. The proxy is resolved at
 * construction.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class SetLigaAufstellungCommand : BackendCommand<ChangeFussballspielerLigaAufstellungRequest, bool>
    {
        public SetLigaAufstellungCommand(ChangeFussballspielerLigaAufstellungRequest request, Action<bool> callback)
            : base(request, IoC.Get<ILigaProxy>().SetLigaAufstellung, callback)
        {
        }
    }
}
