/*
 * Calls IWeltpokalProxy.WeltpokalSaisonAbschliessen as a backend command without a request
 * argument. It resolves the proxy through IoC at construction, and the callback receives a
 * WeltpokalGegenspieler.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities.Weltpokal.Matchmaking;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class WeltpokalSaisonAbschliessenCommand : BackendCommand<WeltpokalGegenspieler>
    {
        public WeltpokalSaisonAbschliessenCommand(Action<WeltpokalGegenspieler> callback)
            : base(IoC.Get<IWeltpokalProxy>().WeltpokalSaisonAbschliessen, callback)
        {
        }
    }
}
