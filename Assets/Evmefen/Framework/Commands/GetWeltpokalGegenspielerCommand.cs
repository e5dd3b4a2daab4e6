/*
 * Backend command that asks the Weltpokal proxy for an opponent and hands the result to the
 * callback.
 */
using System;
using Evmefen.Shared.Entities.Weltpokal.Matchmaking;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Framework.Commands
{
    public class GetWeltpokalGegenspielerCommand : BackendCommand<WeltpokalGegenspieler>
    {
        /// <summary>
        /// isBlocking goes to the base unchanged; the proxy is resolved from IoC here.
        /// </summary>
        public GetWeltpokalGegenspielerCommand(Action<WeltpokalGegenspieler> callback, bool isBlocking)
            : base(IoC.Get<IWeltpokalProxy>().GetWeltpokalGegenspieler, callback, isBlocking)
        {
        }
    }
}
