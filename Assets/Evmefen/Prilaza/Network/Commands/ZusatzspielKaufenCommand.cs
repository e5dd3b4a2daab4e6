/*
 * Calls IWeltpokalProxy.BuyZusatzSpiel as a backend command without a request argument. It
 * resolves the proxy through IoC at construction, and the callback receives the
 * WeltpokalGegenspieler.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities.Weltpokal.Matchmaking;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class ZusatzspielKaufenCommand : BackendCommand<WeltpokalGegenspieler>
    {
        public ZusatzspielKaufenCommand(Action<WeltpokalGegenspieler> callback)
            : base(IoC.Get<IWeltpokalProxy>().BuyZusatzSpiel, callback)
        {
        }
    }
}
