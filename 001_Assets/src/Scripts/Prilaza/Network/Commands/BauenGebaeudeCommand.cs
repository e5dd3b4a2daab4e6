using IoC = Evmefen.Shared.InversionOfControl.IoC;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Building;
using Evmefen.Shared.Repositories.Contracts;
using Evmefen.Shared.RestEntity;
using UnityEngine;

namespace Evmefen.Prilaza.Network.Commands
{
	public class BuildBuildingCommand : BackendCommand<BauenGebaeudeRequest,long>
	{
		public override BackendEvent BackendEvent { get { return BackendEvent.BuildBuilding; } }
	}

}
