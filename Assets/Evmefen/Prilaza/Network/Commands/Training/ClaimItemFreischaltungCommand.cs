/*
 * Wraps the proxy's ClaimItemFreischaltung call as a backend command that sends a
 * ClaimItemFreischaltungRequest and reports a bool to the callback.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;
using Evmefen.Shared.RestEntity;
using UnityEngine;

namespace Evmefen.Prilaza.Network.Commands.Training
{
    public class ClaimItemFreischaltungCommand : BackendCommand<ClaimItemFreischaltungRequest, bool>
    {
        public ClaimItemFreischaltungCommand(ClaimItemFreischaltungRequest request, Action<bool> callback)
            : base(request, IoC.Get<IGebaeudeProxy>().ClaimItemFreischaltung, callback)
        {
        }

        /// <summary>
        /// The event identifier reported here is FreischaltenItem, not a name matching the class.
        /// </summary>
        public override BackendEvent BackendEvent { get { return BackendEvent.FreischaltenItem; } }
    }
}
