/*
 * Finds the tutorial section for an executed ClaimItemFreischaltungCommand. It turns the item
 * building Id the command carries into a building unique id and looks that up for the command's
 * backend event.
 */
using Assets.Evmefen.Framework.Network.Commands;
using Evmefen.Prilaza.Network.Commands.Training;
using Evmefen.Shared;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Entities.Tutorials.CommandHandler
{
    public class ClaimItemFreischaltungCommandHandler : ITutorialCommandHandler
    {
        #region ITutorialCommandHandler Members

        public TutorialAbschnitt GetAbschnitt(IBackendEventCommand executedCommand, TutorialProgressWrapper tutorialProgress)
        {
            var command = executedCommand as ClaimItemFreischaltungCommand;
            
            if (command == null)
            {
                return null;
            }

            var gebaeudeId = command.Id.ItemGebaeudeId;
            // Here the unique id is built directly from the Item building type and the Id, with no
            // repository lookup as in the claim handlers. Any other command type has already
            // returned null.
            var gebUniqueId = GebaeudeHelper.BuildUniqueId(GebaeudeTyp.Item, gebaeudeId);
            var tutorialAbschnitt = tutorialProgress.Entity.GetTutorialAbschnittGebaeude(executedCommand.BackendEvent, gebUniqueId);
            
            return tutorialAbschnitt;
        }

        #endregion
    }
}
