/*
 * Calls ITransfermarktProxy.KaufeFussballspieler with the footballer's Guid as a backend command.
 * The proxy is resolved through IoC when the command is built, and the callback receives the
 * KaufeFussballspielerResponse.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands.Transfermarkt
{
    public class FussballspielerKaufenCommand : BackendCommand<Guid, KaufeFussballspielerResponse>
    {
        public FussballspielerKaufenCommand(Guid fussballspielerId, Action<KaufeFussballspielerResponse> callback)
            : base(fussballspielerId, IoC.Get<ITransfermarktProxy>().KaufeFussballspieler, callback)
        {
        }
    }
}
