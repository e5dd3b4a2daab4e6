/*
 * Finds the tutorial section for an executed StartTrainingCommand, or returns null for any other
 * command type.
 */
using Assets.Evmefen.Framework.Network.Commands;
using Evmefen.Prilaza.Commands.Training;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Entities.Tutorials.CommandHandler
{
	public class StartTrainingCommandHandler : ITutorialCommandHandler
	{
		#region ITutorialCommandHandler Members

		public TutorialAbschnitt GetAbschnitt(IBackendEventCommand executedCommand, TutorialProgressWrapper tutorialProgress)
		{
			StartTrainingCommand command = executedCommand as StartTrainingCommand;

			if (command == null)
			{
				return null;
			}

			// Sections store training item unique ids, so one is built from the TrainingsItem
			// entity type and the command's TrainingsitemId before matching.
			var uniqueId = Evmefen.Shared.ItemHelper.BuildUniqueId(Evmefen.Shared.Enums.EntityType.TrainingsItem, command.Id.TrainingsitemId);

			return tutorialProgress.Entity.GetTutorialAbschnitt(executedCommand.BackendEvent, m => m.TrainingItemUniqueId == uniqueId);
		}

		#endregion
	}
}
