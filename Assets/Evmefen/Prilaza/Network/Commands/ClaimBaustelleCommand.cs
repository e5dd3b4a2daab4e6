/*
 * Wraps the proxy's FreischaltenVereinsgelaendeGebaeude call as a backend command that sends a
 * building instance id and reports a bool to the callback.
 */
using System;
using IoC = Evmefen.Shared.InversionOfControl.IoC;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.Services;
using Evmefen.Shared.RestEntity;

namespace Evmefen.Prilaza.Network.Commands
{
    public class ClaimBaustelleCommand : BackendCommand<long, bool>
    {
        /// <summary>
        /// The proxy is resolved from IoC when this constructor runs.
        /// </summary>
        public ClaimBaustelleCommand(long gebaeudeInstanceId, Action<bool> callback)
            : base(gebaeudeInstanceId, IoC.Get<IGebaeudeProxy>().FreischaltenVereinsgelaendeGebaeude, callback)
        {
        }

        public override BackendEvent BackendEvent { get { return BackendEvent.ClaimBaustelle; } }
    }
}
