/*
 * Wraps the proxy's SofortFertigstellen call as a backend command that takes a
 * SofortBeendenBaustelleRequest and reports a bool to the callback.
 */
using System;
using IoC = Evmefen.Shared.InversionOfControl.IoC;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.Services;
using Evmefen.Shared.RestEntity;

namespace Evmefen.Prilaza.Network.Commands
{
    public class BaustelleSofortFertigstellenCommand : BackendCommand<SofortBeendenBaustelleRequest, bool>
    {
        /// <summary>
        /// The proxy is resolved from IoC when this constructor runs, and its method is bound as
        /// the command's operation.
        /// </summary>
        public BaustelleSofortFertigstellenCommand(SofortBeendenBaustelleRequest request, Action<bool> callback)
            : base(request, IoC.Get<IGebaeudeProxy>().SofortFertigstellen, callback)
        {
        }

        public override BackendEvent BackendEvent { get { return BackendEvent.BaustelleSofortFertigstellen; } }
    }
}
