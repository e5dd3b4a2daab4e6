/*
 * Wraps a GetLigaspieltageRequest and binds ILigaProxy.GetLigaSpieltage, with a callback that
 * accepts a list of LigaSpieltag. As in the other commands, the proxy is resolved from IoC when
 * the constructor runs.
 */
using System;
using System.Collections.Generic;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities.Ligasystem;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class GetLigaSpieltageCommand : BackendCommand<GetLigaspieltageRequest, List<LigaSpieltag>>
    {
        public GetLigaSpieltageCommand(GetLigaspieltageRequest request, Action<List<LigaSpieltag>> callback)
            : base(request, IoC.Get<ILigaProxy>().GetLigaSpieltage, callback)
        {
        }
    }
}
