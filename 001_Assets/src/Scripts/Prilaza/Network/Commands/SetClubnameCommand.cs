using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Network.Commands
{
    public class SetClubnameCommand : BackendCommand<string, SetClubnameResult>
    {
        public override BackendEvent BackendEvent { get { return BackendEvent.SetClubname; } }
    }
}
