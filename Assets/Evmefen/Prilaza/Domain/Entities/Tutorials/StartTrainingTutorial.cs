/*
 * A tutorial for starting a training. Activate subscribes to TrainingItemRepositoryEvents under
 * the class name, and the handler unsubscribes and calls FinishedCallback. The hints point at
 * StartTrainingInteract and OpenTrainingsraumInteract.
 */
using Evmefen.Prilaza.Domain.Repositories.Items;
using Evmefen.Prilaza.Domain.Entities.Tutorials.Hints;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.InversionOfControl;
using System.Collections.Generic;

namespace Evmefen.Prilaza.Domain.Entities.Tutorials
{
	public class StartTrainingTutorial : BaseTutorial
	{
		#region ITutorial Members

		public override Tutorial Id
		{
			get
			{
				return Tutorial.StartTraining;
			}
		}

		public override void Activate()
		{
			IoC.Get<IPublishSubscribe>().Subscribe<TrainingItemRepositoryEvents>(GetType().Name, OnTrainingStarted);
		}

		public override IList<Hints.InteractionTutorialHint> GetInteractionTutorialHints()
		{
			var interactions = new List<Hints.InteractionTutorialHint>();
			interactions.Add(new Hints.InteractionTutorialHint(InteractionTutorialHintType.StartTrainingInteract));
			interactions.Add(new Hints.InteractionTutorialHint(InteractionTutorialHintType.OpenTrainingsraumInteract));
			return interactions;
		}
		
		#endregion
		
		/// <summary>
		/// The event value is not inspected, so the first TrainingItemRepositoryEvents event of any
		/// value completes the tutorial.
		/// </summary>
		void OnTrainingStarted(TrainingItemRepositoryEvents ev)
		{
			IoC.Get<IPublishSubscribe>().Unsubscribe<TrainingItemRepositoryEvents>(GetType().Name);
			
			FinishedCallback();
		}
	}
}
