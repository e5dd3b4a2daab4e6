/*
 * Request-free command bound to ITeamProxy.Get, with a callback typed for a list of
 * Fussballspieler. The isBlocking flag is passed unchanged to BackendCommand.
 */
using System;
using System.Collections.Generic;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class GetFussballspielerCommand : BackendCommand<List<Fussballspieler>>
    {
        public GetFussballspielerCommand(Action<List<Fussballspieler>> callback, bool isBlocking)
            : base(IoC.Get<ITeamProxy>().Get, callback, isBlocking)
        {
        }
    }
}
