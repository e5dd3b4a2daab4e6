/*
 * Backend command bound to the Weltpokal proxy's GetWeltpokalMatchplan, yielding a Matchplan; the
 * proxy is resolved when the command is constructed.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Commands
{
    public class GetWeltpokalMatchplanCommand : BackendCommand<Matchplan>
    {
        public GetWeltpokalMatchplanCommand(Action<Matchplan> callback)
            : base(IoC.Get<IWeltpokalProxy>().GetWeltpokalMatchplan, callback)
        {
        }
    }
}
