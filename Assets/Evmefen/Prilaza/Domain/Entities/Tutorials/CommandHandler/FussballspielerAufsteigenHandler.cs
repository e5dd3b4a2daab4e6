/*
 * Finds the tutorial section for an executed FussballspielerAufsteigenCommand, or returns null for
 * any other command type.
 */
using Assets.Evmefen.Framework.Network.Commands;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Shared.Entities.Tutorial;

namespace Evmefen.Prilaza.Domain.Entities.Tutorials.CommandHandler
{
	public class FussballspielerAufsteigenHandler : ITutorialCommandHandler
	{
		#region ITutorialCommandHandler Members

		public TutorialAbschnitt GetAbschnitt(IBackendEventCommand executedCommand, TutorialProgressWrapper tutorialProgress)
		{
			var command = executedCommand as FussballspielerAufsteigenCommand;

			if (command == null)
			{
				return null;
			}

			// No id filter is applied here: the section is chosen by the command's backend event
			// alone.
			return tutorialProgress.Entity.GetTutorialAbschnitt(executedCommand.BackendEvent);
		}

		#endregion
	}
}
