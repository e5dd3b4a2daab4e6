/*
 * Backend command that fetches the inventory through the inventory proxy's GetInventar and passes
 * it to the callback.
 */
using System;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Framework.Commands
{
    public class GetInventarCommand : BackendCommand<Inventar>
    {
        public GetInventarCommand(Action<Inventar> callback)
            : base(IoC.Get<IInventarProxy>().GetInventar, callback)
        {
        }
    }
}
