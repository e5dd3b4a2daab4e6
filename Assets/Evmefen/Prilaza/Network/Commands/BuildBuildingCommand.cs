/*
 * Wraps the proxy's BauenGebaeude call as a backend command that takes a BauenGebaeudeRequest and
 * hands a long result to the callback.
 */
using System;
using IoC = Evmefen.Shared.InversionOfControl.IoC;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Services;
using Evmefen.Shared.RestEntity;
using UnityEngine;

namespace Evmefen.Prilaza.Network.Commands
{
	public class BuildBuildingCommand : BackendCommand<BauenGebaeudeRequest,long>
	{
		public BuildBuildingCommand(BauenGebaeudeRequest request, Action<long> callback)
			: base(request, IoC.Get<IGebaeudeProxy>().BauenGebaeude, callback)
		{
		}

		/// <summary>
		/// Fixed event identifier reported for this command type.
		/// </summary>
		public override BackendEvent BackendEvent { get { return BackendEvent.BuildBuilding; } }
	}

}
