/*
 * Takes the current league id as a Guid and binds ILigaProxy.GetLigaUpdate; the callback accepts a
 * LigaUpdate. The proxy is resolved at construction.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class GetLigaCommand : BackendCommand<Guid, LigaUpdate>
    {
        public GetLigaCommand(Guid currentLigaId, Action<LigaUpdate> callback)
            : base(currentLigaId, IoC.Get<ILigaProxy>().GetLigaUpdate, callback)
        {
        }
    }
}
