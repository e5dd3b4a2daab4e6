/*
 * Finds the tutorial section for an executed ClaimLootboxCommand, and returns null for any other
 * command type.
 */
using Assets.Evmefen.Framework.Network.Commands;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands.Lootbox;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Entities.Tutorials.CommandHandler
{
    public class ClaimLootboxHandler : ITutorialCommandHandler
    {
        #region ITutorialCommandHandler Members

        public TutorialAbschnitt GetAbschnitt(IBackendEventCommand executedCommand, TutorialProgressWrapper tutorialProgress)
        {
            var command = executedCommand as ClaimLootboxCommand;
            
            if (command == null)
            {
                return null;
            }

            var id = command.Id;
            // The lootbox is addressed by a building Id, so the repository resolves it to the
            // building unique id. Sections of the command's backend event are then filtered by
            // that unique id.
            var uniqueId = IoC.Get<IGebaeudeRepository>().GetGebaeudeUniqueId(id);
            return tutorialProgress.Entity.GetTutorialAbschnitt(executedCommand.BackendEvent, m => m.GebaeudeUniqueId == uniqueId);
        }

        #endregion
    }
}
