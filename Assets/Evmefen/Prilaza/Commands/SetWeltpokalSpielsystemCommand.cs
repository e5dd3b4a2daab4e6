/*
 * Uses the same request and result types as the team command but is routed to the Weltpokal
 * proxy's SetWeltpokalSpielsystem; it is also built without a callback.
 */
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Commands
{
    public class SetWeltpokalSpielsystemCommand : BackendCommand<ChangeSpielsystemRequest, SetSpielsystemResult>
    {
        public SetWeltpokalSpielsystemCommand(ChangeSpielsystemRequest request)
            : base(request, IoC.Get<IWeltpokalProxy>().SetWeltpokalSpielsystem)
        {
        }
    }
}
