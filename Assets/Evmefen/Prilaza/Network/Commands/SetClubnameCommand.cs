/*
 * Wraps the team proxy's SetClubname call as a backend command that sends the club name and passes
 * a SetClubnameResult to the callback.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class SetClubnameCommand : BackendCommand<string, SetClubnameResult>
    {
        public SetClubnameCommand(string clubname, Action<SetClubnameResult> callback)
            : base(clubname, IoC.Get<ITeamProxy>().SetClubname, callback)
        {
        }

        /// <summary>
        /// Fixed event identifier reported for this command type.
        /// </summary>
        public override BackendEvent BackendEvent { get { return BackendEvent.SetClubname; } }
    }
}
