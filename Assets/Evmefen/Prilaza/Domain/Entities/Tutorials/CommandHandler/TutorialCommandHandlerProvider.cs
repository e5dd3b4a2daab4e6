/*
 * Chooses the command handlers for a backend event. The first method returns the handler that maps
 * an executed command to its tutorial section, and the second returns the handler that caches data
 * for it. Each call creates a new handler instance, and an event without a case gets null.
 */
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Entities.Tutorials.CommandHandler
{
	public class TutorialCommandHandlerProvider : ITutorialCommandHandlerProvider
	{
		#region ITutorialCommandHandlerProvider Members

		public ITutorialCommandHandler GetTutorialCommandHandler(BackendEvent backendEvent)
		{
			switch (backendEvent)
			{
				case BackendEvent.FreischaltenBauMenuGebaeude :
					return new FreischaltenBauMenuGebaeudeCommandHandler();
				case BackendEvent.BuildBuilding :
					return new BuildBuildingCommandCommandHandler();
				// The instant and the normal completion of a construction site share one handler
				// type.
				case BackendEvent.BaustelleSofortFertigstellen :
				case BackendEvent.BaustelleFertigstellen :
					return new BaustelleSofortFertigStellenCommandHandler();
				case BackendEvent.StartTraining :
					return new StartTrainingCommandHandler();
				case BackendEvent.SofortBeendenTraining :
					return new SofortBeendenTrainingHandler();
				case BackendEvent.AbholenTraining :
					return new AbholenTrainingHandler();
				case BackendEvent.GebaeudeAufwerten :
					return new GebaeudeAufwertenHandler();
				case BackendEvent.SetClubname :
					return new SetClubnameHandler();
				case BackendEvent.WeltpokalSpielStarten :
					return new StartWeltpokalGameHandler();
				case BackendEvent.FussballspielerAufsteigen :
					return new FussballspielerAufsteigenHandler();
				case BackendEvent.ClaimLootbox :
					return new ClaimLootboxHandler();
				case BackendEvent.ClaimBaustelle :
					return new ClaimBaustelleHandler();
				case BackendEvent.FreischaltenItem :
					return new ClaimItemFreischaltungCommandHandler();
			}

			return null;
		}

		/// <summary>
		/// Only AbholenTraining and SofortBeendenTraining have cache handlers here. Their instances
		/// are separate from those the first method returns, so state that HandleCache leaves for
		/// GetAbschnitt has to live beyond the instance, as the static field in
		/// SofortBeendenTrainingHandler does.
		/// </summary>
		public ITutorialCommandCacheHandler GetTutorialCommandCacheHandler(BackendEvent backendEvent)
		{
			switch (backendEvent)
			{
				case BackendEvent.AbholenTraining :
					return new AbholenTrainingHandler();
				case BackendEvent.SofortBeendenTraining :
					return new SofortBeendenTrainingHandler();
			}

			return null;
		}

		#endregion
	}
}
