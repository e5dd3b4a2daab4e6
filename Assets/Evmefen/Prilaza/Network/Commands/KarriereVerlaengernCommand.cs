/*
 * Passes a list of player ids to ITeamProxy.KarriereVerlaengern and types the callback for a bool.
 * The proxy is taken from IoC while the command is constructed.
 */
using System;
using System.Collections.Generic;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class KarriereVerlaengernCommand : BackendCommand<List<Guid>, bool>
    {
        public KarriereVerlaengernCommand(List<Guid> fussballspielerIds, Action<bool> callback)
            : base(fussballspielerIds, IoC.Get<ITeamProxy>().KarriereVerlaengern, callback)
        {
        }
    }
}
