/*
 * Calls ITransfermarktProxy.VerkaufeFussballspieler with the footballer's Guid as a backend
 * command. The proxy is resolved through IoC at construction, and the callback receives the
 * returned Resource.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands.Transfermarkt
{
    public class FussballspielerVerkaufenCommand : BackendCommand<Guid, Resource>
    {
        public FussballspielerVerkaufenCommand(Guid fussballspielerId, Action<Resource> callback)
            : base(fussballspielerId, IoC.Get<ITransfermarktProxy>().VerkaufeFussballspieler, callback)
        {
        }
    }
}
