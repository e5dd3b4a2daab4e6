/*
 * Passes a list of player ids to ITeamProxy.GetFussballspielerKarriereEnde, with a callback that
 * takes a list of Fussballspieler. Like the other commands, it resolves the proxy from IoC when
 * constructed.
 */
using System;
using System.Collections.Generic;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class GetFussballspielerKarriereEndeCommand : BackendCommand<List<Guid>, List<Fussballspieler>>
    {
        public GetFussballspielerKarriereEndeCommand(List<Guid> fussballspielerIds, Action<List<Fussballspieler>> callback)
            : base(fussballspielerIds, IoC.Get<ITeamProxy>().GetFussballspielerKarriereEnde, callback)
        {
        }
    }
}
