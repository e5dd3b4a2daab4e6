/*
 * Wraps the league tactic-item change as a backend command: the ChangeLigaTaktikItemRequest goes
 * to ILigaProxy.SetLigaTaktikItem, which is resolved through IoC when the command is built, and
 * the callback takes the bool result.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class SetLigaTaktikItemCommand : BackendCommand<ChangeLigaTaktikItemRequest, bool>
    {
        public SetLigaTaktikItemCommand(ChangeLigaTaktikItemRequest request, Action<bool> callback)
            : base(request, IoC.Get<ILigaProxy>().SetLigaTaktikItem, callback)
        {
        }
    }
}
