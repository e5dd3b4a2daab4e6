/*
 * Passes a list of player ids to ITeamProxy.GeburtstageAbholen and types its callback for a list
 * of Fussballspieler. The proxy is fetched from IoC at construction.
 */
using System;
using System.Collections.Generic;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class GeburtstageAbholenCommand : BackendCommand<List<Guid>, List<Fussballspieler>>
    {
        public GeburtstageAbholenCommand(List<Guid> fussballspielerIds, Action<List<Fussballspieler>> callback)
            : base(fussballspielerIds, IoC.Get<ITeamProxy>().GeburtstageAbholen, callback)
        {
        }
    }
}
