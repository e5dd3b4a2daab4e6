/*
 * Backend command for the StartGame event, typed with Spielbericht.
 */
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Network.Commands
{
	public class StartGameCommand : BackendCommand<Spielbericht>
	{
		public override BackendEvent BackendEvent
		{
			get { return BackendEvent.StartGame; }
		}
	}
}
