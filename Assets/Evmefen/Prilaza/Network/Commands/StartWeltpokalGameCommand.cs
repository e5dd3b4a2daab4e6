/*
 * Calls IWeltpokalProxy.StartWeltpokalSpiel as a backend command that takes no request argument,
 * and hands the resulting Spielbericht to the callback. It also overrides BackendEvent to report
 * WeltpokalSpielStarten.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class StartWeltpokalGameCommand : BackendCommand<Spielbericht>
    {
        public StartWeltpokalGameCommand(Action<Spielbericht> callback)
            : base(IoC.Get<IWeltpokalProxy>().StartWeltpokalSpiel, callback)
        {
        }

        public override BackendEvent BackendEvent { get { return BackendEvent.WeltpokalSpielStarten; } }
    }
}
