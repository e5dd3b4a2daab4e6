/*
 * Wraps a ClaimWeltpokalZielRequest and binds IWeltpokalProxy.ClaimWeltpokalZielBelohnung; the
 * callback accepts a WeltpokalZielBelohnung. The proxy comes from IoC when the constructor runs,
 * not later.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities.Weltpokal;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands
{
    public class ClaimWeltpokalBelohnungCommand : BackendCommand<ClaimWeltpokalZielRequest, WeltpokalZielBelohnung>
    {
        public ClaimWeltpokalBelohnungCommand(ClaimWeltpokalZielRequest request, Action<WeltpokalZielBelohnung> callback)
            : base(request, IoC.Get<IWeltpokalProxy>().ClaimWeltpokalZielBelohnung, callback)
        {
        }
    }
}
