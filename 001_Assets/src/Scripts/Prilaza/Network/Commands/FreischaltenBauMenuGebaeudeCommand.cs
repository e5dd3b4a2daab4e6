using IoC = Evmefen.Shared.InversionOfControl.IoC;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Building;
using Evmefen.Shared.Repositories.Contracts;
using Evmefen.Shared.RestEntity;

namespace Evmefen.Prilaza.Network.Commands
{
	public class FreischaltenBauMenuGebaeudeCommand : BackendCommand<string,bool>
	{
		public override BackendEvent BackendEvent { get { return BackendEvent.FreischaltenBauMenuGebaeude; } }
	}

}
