/*
 * Finds the tutorial section for an instantly finished training in two steps. HandleCache stores
 * the unique id of the training item in the command's building slot, and GetAbschnitt later
 * matches sections of the backend event against that id.
 */
using Assets.Evmefen.Framework.Network.Commands;
using Evmefen.Prilaza.Commands.Training;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Entities.Tutorials.CommandHandler
{
	public class SofortBeendenTrainingHandler : ITutorialCommandHandler, ITutorialCommandCacheHandler
	{
		/// <summary>
		/// This field is static, so an id stored through one instance is read by every other
		/// instance, including the new ones the provider creates on each call.
		/// </summary>
		static string trainingUniqueId = string.Empty;

		#region ITutorialCommandHandler Members

		public TutorialAbschnitt GetAbschnitt(IBackendEventCommand executedCommand, TutorialProgressWrapper tutorialProgress)
		{
			var command = executedCommand as SofortBeendenTrainingCommand;

			// Until HandleCache has stored an id, the id is empty and no section is returned, even
			// for a matching command.
			if (command == null || string.IsNullOrEmpty(trainingUniqueId))
			{
				return null;
			}

			return tutorialProgress.Entity.GetTutorialAbschnitt(executedCommand.BackendEvent, m => m.TrainingItemUniqueId == trainingUniqueId);
		}

		#endregion

		#region ITutorialCommandCacheHandler Members

		public void HandleCache(IBackendEventCommand executedCommand)
		{
			var command = executedCommand as SofortBeendenTrainingCommand;
			long gebaeudeId = command.Id.GebaeudeInstanceId;
			int slotId = command.Id.SlotIndex;

			var training = IoC.Get<ITrainingsRepository>().GetTrainingsitem(gebaeudeId, slotId);
			trainingUniqueId = training.Entity.UniqueId;
		}

		#endregion
	}
}
