/*
 * Request-free command bound to ILigaProxy.ClaimLigaBelohnung, with a callback typed for
 * LootboxContent. The proxy is looked up from IoC at construction.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Prilaza.Network.Commands
{
    public class ClaimLigaBelohnungCommand : BackendCommand<LootboxContent>
    {
        public ClaimLigaBelohnungCommand(Action<LootboxContent> callback)
            : base(IoC.Get<ILigaProxy>().ClaimLigaBelohnung, callback)
        {
        }
    }
}
