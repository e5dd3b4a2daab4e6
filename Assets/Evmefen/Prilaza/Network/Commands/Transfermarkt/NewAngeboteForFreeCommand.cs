/*
 * Calls ITransfermarktProxy.GetNewAngeboteForFree as a backend command without a request argument.
 * The proxy is resolved through IoC at construction, and the callback receives the
 * TransfermarktAngebote.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities.Transfermarkt;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands.Transfermarkt
{
    public class NewAngeboteForFreeCommand : BackendCommand<TransfermarktAngebote>
    {
        public NewAngeboteForFreeCommand(Action<TransfermarktAngebote> callback)
            : base(IoC.Get<ITransfermarktProxy>().GetNewAngeboteForFree, callback)
        {
        }
    }
}
