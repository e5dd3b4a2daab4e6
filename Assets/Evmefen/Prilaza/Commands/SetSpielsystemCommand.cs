/*
 * Sends a ChangeSpielsystemRequest through the team proxy's SetSpielsystem; unlike the league
 * variant, it takes no callback for the result.
 */
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Commands
{
    public class SetSpielsystemCommand : BackendCommand<ChangeSpielsystemRequest, SetSpielsystemResult>
    {
        public SetSpielsystemCommand(ChangeSpielsystemRequest request)
            : base(request, IoC.Get<ITeamProxy>().SetSpielsystem)
        {
        }
    }
}
