/*
 * Finds the tutorial section for an executed SetClubnameCommand, or returns null for any other
 * command type.
 */
using Assets.Evmefen.Framework.Network.Commands;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Entities.Tutorials.CommandHandler
{
	public class SetClubnameHandler : ITutorialCommandHandler
	{
		#region ITutorialCommandHandler Members

		public TutorialAbschnitt GetAbschnitt(IBackendEventCommand executedCommand, TutorialProgressWrapper tutorialProgress)
		{
			var command = executedCommand as SetClubnameCommand;

			if (command == null)
			{
				return null;
			}

			// Concatenating with an empty string turns the Id into its string form. That string is
			// compared to each section's training item unique id.
			string itemId = command.Id + string.Empty;

			return tutorialProgress.Entity.GetTutorialAbschnitt(executedCommand.BackendEvent, m => m.TrainingItemUniqueId == itemId);
		}

		#endregion
	}
}
