using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using System;
using Evmefen.Shared.Entities.Building;
using Evmefen.Shared.Repositories.Contracts;
using Evmefen.Shared.RestEntity;
using UnityEngine;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Network.Commands
{
    public class FussballspielerAufsteigenCommand : BackendCommand<Guid, bool>
    {
        public override BackendEvent BackendEvent { get { return BackendEvent.FussballspielerAufsteigen; } }
    }
}
