/*
 * A tutorial that finishes when the training item with unique id TrainingsItem_40 is set. Activate
 * subscribes to set events for TrainingsItem, and the handler unsubscribes and calls
 * FinishedCallback on the first match. Its interaction hints list CloseShopInteract,
 * OpenTrainingsraumInteract and SetTrainingsItemInteract, in that order.
 */
using Evmefen.Shared.Entities.Items;
using Evmefen.Prilaza.Domain.Repositories.Items;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.InversionOfControl;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities.Tutorials.Hints;

namespace Evmefen.Prilaza.Domain.Entities.Tutorials
{
	public class SetTrainingItemTutorial : BaseTutorial
	{
		private const string TrainingsItemUniqueId = "TrainingsItem_40";

		#region ITutorial Members

		public override Tutorial Id
		{
			get
			{
				return Tutorial.SetTrainingItem;
			}
		}
		
		public override void Activate()
		{
			IoC.Get<IPublishSubscribe>().Subscribe<ItemSetEvent<TrainingsItem>>(GetType().Name, OnTrainingItemSet);
		}
		
		public override IList<ItemTutorialHint> GetItemTutorialHints()
		{
			var items = new List<ItemTutorialHint>();
			items.Add(new ItemTutorialHint(TrainingsItemUniqueId));
			return items;
		}

		public override IList<Hints.InteractionTutorialHint> GetInteractionTutorialHints()
		{
			var interactions = new List<Hints.InteractionTutorialHint>();
			interactions.Add(new Hints.InteractionTutorialHint(InteractionTutorialHintType.CloseShopInteract));
			interactions.Add(new Hints.InteractionTutorialHint(InteractionTutorialHintType.OpenTrainingsraumInteract));
			interactions.Add(new Hints.InteractionTutorialHint(InteractionTutorialHintType.SetTrainingsItemInteract));

			return interactions;
		}
		
		#endregion

		void OnTrainingItemSet(ItemSetEvent<TrainingsItem> ev)
		{
			// The comparison is an ordinal, case-sensitive match on the unique id string, so any
			// other item leaves the tutorial waiting.
			if(!ev.Item.UniqueId.Equals(TrainingsItemUniqueId))
			{
				return;
			}

			// Unsubscribing before the callback keeps later set events from finishing the tutorial
			// a second time.
			IoC.Get<IPublishSubscribe>().Unsubscribe<ItemSetEvent<TrainingsItem>>(GetType().Name);

			FinishedCallback();
		}
	}
}
