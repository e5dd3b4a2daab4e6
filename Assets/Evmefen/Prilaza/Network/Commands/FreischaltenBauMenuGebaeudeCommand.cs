/*
 * Wraps the proxy's FreischaltenBaumenuGebaeude call as a backend command that sends a building
 * unique id string and reports a bool to the callback.
 */
using System;
using IoC = Evmefen.Shared.InversionOfControl.IoC;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Services;
using Evmefen.Shared.RestEntity;

namespace Evmefen.Prilaza.Network.Commands
{
	public class FreischaltenBauMenuGebaeudeCommand : BackendCommand<string,bool>
	{
		public FreischaltenBauMenuGebaeudeCommand(string gebaeudeUniqueId, Action<bool> callback)
			: base(gebaeudeUniqueId, IoC.Get<IGebaeudeProxy>().FreischaltenBaumenuGebaeude, callback)
		{
		}

		/// <summary>
		/// Fixed event identifier reported for this command type.
		/// </summary>
		public override BackendEvent BackendEvent { get { return BackendEvent.FreischaltenBauMenuGebaeude; } }
	}

}
