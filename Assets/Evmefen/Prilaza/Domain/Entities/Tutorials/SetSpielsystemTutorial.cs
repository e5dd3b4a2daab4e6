/*
 * A tutorial that finishes when the Spielsystem with Id 1 is set. Activate subscribes to set
 * events for Spielsystem items, and the handler unsubscribes and calls FinishedCallback once the
 * matching item arrives. Its hints name SetSpielsystemInteract, LeistungszentrumInteract and the
 * item Spielsystem_1.
 */
using Evmefen.Shared.Entities.Items;
using Evmefen.Prilaza.Domain.Repositories.Items;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.InversionOfControl;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities.Tutorials.Hints;

namespace Evmefen.Prilaza.Domain.Entities.Tutorials
{
	public class SetSpielsystemTutorial : BaseTutorial
	{
		private const long SpielSystemId = 1;
		private const string SpielSystemUniqueId = "Spielsystem_1";

		#region ITutorial Members

		public override Tutorial Id
		{
			get
			{
				return Tutorial.SetSpielsystem;
			}
		}

		public override IList<Hints.InteractionTutorialHint> GetInteractionTutorialHints()
		{
			var interactions = new List<Hints.InteractionTutorialHint>();
			interactions.Add(new Hints.InteractionTutorialHint(InteractionTutorialHintType.SetSpielsystemInteract));
			interactions.Add(new Hints.InteractionTutorialHint(InteractionTutorialHintType.LeistungszentrumInteract));

			return interactions;
		}

		public override IList<ItemTutorialHint> GetItemTutorialHints()
		{
			var items = new List<ItemTutorialHint>();
			items.Add(new ItemTutorialHint(SpielSystemUniqueId));
			return items;
		}

		public override void Activate()
		{
			// The subscription key is the class name, the same key that Unsubscribe uses, so the
			// handler can remove its own subscription.
			IoC.Get<IPublishSubscribe>().Subscribe<ItemSetEvent<Spielsystem>>(GetType().Name, OnSpielsystemSet);
		}

		#endregion
		
		void OnSpielsystemSet(ItemSetEvent<Spielsystem> spielsystemEvent)
		{
			// An event with no item or with another Id, say 2, is ignored and leaves the
			// subscription in place.
			if(spielsystemEvent.Item == null || spielsystemEvent.Item.Id != SpielSystemId)
			{
				return;
			}

			IoC.Get<IPublishSubscribe>().Unsubscribe<ItemSetEvent<Spielsystem>>(GetType().Name);
			
			FinishedCallback();
		}
	}
}
