/*
 * Wraps the proxy's AufwertenGebaeude call as a backend command that sends a building instance id
 * and reports a bool.
 */
using System;
using IoC = Evmefen.Shared.InversionOfControl.IoC;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Services;
using Evmefen.Shared.RestEntity;

namespace Evmefen.Prilaza.Network.Commands
{
	public class GebaeudeAufwertenCommand : BackendCommand<long, bool>
	{
        public GebaeudeAufwertenCommand(long instanceId, Action<bool> callback)
            : base(instanceId, IoC.Get<IGebaeudeProxy>().AufwertenGebaeude, callback)
        {
        }

        /// <summary>
        /// Fixed event identifier reported for this command type.
        /// </summary>
        public override BackendEvent BackendEvent { get { return BackendEvent.GebaeudeAufwerten; } }
	}
}
