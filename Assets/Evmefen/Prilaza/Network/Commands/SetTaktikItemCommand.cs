/*
 * Sends a ChangeTaktikItemRequest to ITeamProxy.SetTaktikItem as a backend command. The proxy is
 * looked up through IoC at construction, and the callback receives the bool result.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class SetTaktikItemCommand : BackendCommand<ChangeTaktikItemRequest, bool>
    {
        public SetTaktikItemCommand(ChangeTaktikItemRequest request, Action<bool> callback)
            : base(request, IoC.Get<ITeamProxy>().SetTaktikItem, callback)
        {
        }
    }
}
