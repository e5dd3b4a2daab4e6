/*
 * Takes a matchday number as an int and binds ILigaProxy.GetLigaGegenspieler, with a callback for
 * a Gegenspieler. The proxy is resolved at construction.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class GetLigaGegenspielerCommand : BackendCommand<int, Gegenspieler>
    {
        public GetLigaGegenspielerCommand(int spieltag, Action<Gegenspieler> callback)
            : base(spieltag, IoC.Get<ILigaProxy>().GetLigaGegenspieler, callback)
        {
        }
    }
}
