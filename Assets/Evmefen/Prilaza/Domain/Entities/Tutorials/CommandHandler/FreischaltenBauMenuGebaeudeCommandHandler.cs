/*
 * Finds the tutorial section for an executed FreischaltenBauMenuGebaeudeCommand, and returns null
 * for any other command type.
 */
using Assets.Evmefen.Framework.Network.Commands;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Shared.Entities.Tutorial;

namespace Evmefen.Prilaza.Domain.Entities.Tutorials.CommandHandler
{
    public class FreischaltenBauMenuGebaeudeCommandHandler : ITutorialCommandHandler
    {
		#region ITutorialCommandHandler Members

		public TutorialAbschnitt GetAbschnitt(IBackendEventCommand executedCommand, TutorialProgressWrapper tutorialProgress)
		{
			var command = executedCommand as FreischaltenBauMenuGebaeudeCommand;

			if (command == null)
			{
				return null;
			}

			// The command's Id is already the building unique id, so it goes to the lookup
			// unchanged, with no repository translation.
			var uniqueId = command.Id;

			return tutorialProgress.Entity.GetTutorialAbschnittGebaeude(executedCommand.BackendEvent, uniqueId);
		}

		#endregion
    }
}
