/*
 * Takes a Spielbericht id as a Guid and binds IMatchProxy.GetSpielbericht, with a callback for a
 * Spielbericht. The proxy is resolved at construction.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class GetSpielberichtCommand : BackendCommand<Guid, Spielbericht>
    {
        public GetSpielberichtCommand(Guid spielberichtId, Action<Spielbericht> callback)
            : base(spielberichtId, IoC.Get<IMatchProxy>().GetSpielbericht, callback)
        {
        }
    }
}
