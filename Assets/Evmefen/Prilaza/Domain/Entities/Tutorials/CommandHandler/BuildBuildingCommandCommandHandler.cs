/*
 * Maps an executed BuildBuildingCommand to the tutorial section for its backend event and the
 * building unique id it carries. Other commands give null.
 */
using Assets.Evmefen.Framework.Network.Commands;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Shared.Entities.Tutorial;

namespace Evmefen.Prilaza.Domain.Entities.Tutorials.CommandHandler
{
	public class BuildBuildingCommandCommandHandler : ITutorialCommandHandler
	{
		#region ITutorialCommandHandler Members

		public TutorialAbschnitt GetAbschnitt(IBackendEventCommand executedCommand, TutorialProgressWrapper tutorialProgress)
		{
			var command = executedCommand as BuildBuildingCommand;

			if (command == null)
			{
				return null;
			}

			// No repository lookup is needed, because the command already holds the unique id.
			return tutorialProgress.Entity.GetTutorialAbschnittGebaeude(executedCommand.BackendEvent, command.Id.GebaeudeUniqueId);
		}

		#endregion
	}
}
