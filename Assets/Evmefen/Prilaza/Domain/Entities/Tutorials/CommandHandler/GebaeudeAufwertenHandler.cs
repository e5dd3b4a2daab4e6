/*
 * Finds the tutorial section for an executed GebaeudeAufwertenCommand, and returns null for any
 * other command type.
 */
using Assets.Evmefen.Framework.Network.Commands;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Entities.Tutorials.CommandHandler
{
	public class GebaeudeAufwertenHandler : ITutorialCommandHandler
	{
		#region ITutorialCommandHandler Members

		public TutorialAbschnitt GetAbschnitt(IBackendEventCommand executedCommand, TutorialProgressWrapper tutorialProgress)
		{
			var command = executedCommand as GebaeudeAufwertenCommand;

			if (command == null)
			{
				return null;
			}

			long id = command.Id;

			// The upgraded building arrives as a numeric Id. The repository turns it into the
			// unique id that the sections of this backend event are matched against.
			string gebaeudeUniqueId = IoC.Get<IGebaeudeRepository>().GetGebaeudeUniqueId(id);

			return tutorialProgress.Entity.GetTutorialAbschnitt(executedCommand.BackendEvent, m => m.GebaeudeUniqueId == gebaeudeUniqueId);
		}

		#endregion
	}
}
