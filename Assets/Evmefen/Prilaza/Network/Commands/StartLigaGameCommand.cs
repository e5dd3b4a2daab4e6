/*
 * Calls ILigaProxy.StartLigaGame with the given spieltag number as a backend command. The proxy is
 * resolved through IoC at construction, and the callback receives the Spielbericht.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class StartLigaGameCommand : BackendCommand<int, Spielbericht>
    {
        public StartLigaGameCommand(int spieltag, Action<Spielbericht> callback)
            : base(spieltag, IoC.Get<ILigaProxy>().StartLigaGame, callback)
        {
        }
    }
}
