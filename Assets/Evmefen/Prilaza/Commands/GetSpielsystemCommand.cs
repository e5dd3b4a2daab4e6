/*
 * Wraps the team proxy's GetSpielsystem call in a backend command whose long result is passed on
 * with the given callback.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Commands
{
    public class GetSpielsystemCommand : BackendCommand<long>
    {
        public GetSpielsystemCommand(Action<long> callback)
            : base(IoC.Get<ITeamProxy>().GetSpielsystem, callback)
        {
        }
    }
}
