/*
 * A tutorial that finishes when a match starts. Activate subscribes to
 * SpielberichtRepositoryEvents under the class name, and the handler removes that subscription and
 * calls FinishedCallback. The hints list GegnertaktikraumInteract, TaktikraumCloseInteract and
 * AnpfiffInteract, in that order.
 */
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Prilaza.Domain.Entities.Tutorials.Hints;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.InversionOfControl;
using System.Collections.Generic;

namespace Evmefen.Prilaza.Domain.Entities.Tutorials
{
	public class StartMatchTutorial : BaseTutorial
	{
		#region ITutorial Members

		public override Tutorial Id
		{
			get
			{
				return Tutorial.StartMatch;
			}
		}

		public override IList<Hints.InteractionTutorialHint> GetInteractionTutorialHints()
		{
			var interactions = new List<Hints.InteractionTutorialHint>();
			interactions.Add(new Hints.InteractionTutorialHint(InteractionTutorialHintType.GegnertaktikraumInteract));
			interactions.Add(new Hints.InteractionTutorialHint(InteractionTutorialHintType.TaktikraumCloseInteract));
			interactions.Add(new Hints.InteractionTutorialHint(InteractionTutorialHintType.AnpfiffInteract));
			return interactions;
		}

		public override void Activate()
		{
			IoC.Get<IPublishSubscribe>().Subscribe<SpielberichtRepositoryEvents>(GetType().Name, OnStartMatch);
		}

		#endregion
		
		void OnStartMatch(SpielberichtRepositoryEvents ev)
		{
			// Any value other than StartMatch is ignored and keeps the subscription alive.
			if(ev != SpielberichtRepositoryEvents.StartMatch)
			{
				return;
			}
			
			// This uses the same key as Activate, so the subscription made there is the one
			// removed.
			IoC.Get<IPublishSubscribe>().Unsubscribe<SpielberichtRepositoryEvents>(GetType().Name);

			FinishedCallback();
		}
	}
}
