/*
 * Maps an executed BaustelleSofortFertigstellenCommand to a tutorial section. The building
 * instance id is turned into the building's unique id, which selects the section for the command's
 * backend event. Other commands give null.
 */
using Assets.Evmefen.Framework.Network.Commands;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Entities.Tutorials.CommandHandler
{
	public class BaustelleSofortFertigStellenCommandHandler : ITutorialCommandHandler
	{
		#region ITutorialCommandHandler Members

		public TutorialAbschnitt GetAbschnitt(IBackendEventCommand executedCommand, TutorialProgressWrapper tutorialProgress)
		{
			var command = executedCommand as BaustelleSofortFertigstellenCommand;

			if (command == null)
			{
				return null;
			}

			// The tutorial lookup takes the unique id, so the instance id must be translated
			// first.
			string gebUniqueId = IoC.Get<IGebaeudeRepository>().GetGebaeudeUniqueId(command.Id.GebaeudeInstanceId);
			return tutorialProgress.Entity.GetTutorialAbschnittGebaeude(executedCommand.BackendEvent, gebUniqueId);
		}

		#endregion
	}
}
