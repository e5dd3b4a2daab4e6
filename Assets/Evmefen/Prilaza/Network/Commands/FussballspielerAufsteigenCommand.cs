/*
 * Wraps the player proxy's Aufsteigen call as a backend command that sends a player Guid and
 * reports a bool to the callback.
 */
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using System;
using Evmefen.Shared.Services;
using Evmefen.Shared.RestEntity;
using UnityEngine;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Network.Commands
{
    public class FussballspielerAufsteigenCommand : BackendCommand<Guid, bool>
    {
        /// <summary>
        /// The proxy is resolved from IoC when this constructor runs, and its method is bound as
        /// the operation.
        /// </summary>
        public FussballspielerAufsteigenCommand(Guid fussballspielerId, Action<bool> callback)
            : base(fussballspielerId, IoC.Get<IFussballspielerProxy>().Aufsteigen, callback)
        {
        }

        public override BackendEvent BackendEvent { get { return BackendEvent.FussballspielerAufsteigen; } }
    }
}
