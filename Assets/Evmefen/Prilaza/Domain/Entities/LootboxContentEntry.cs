/*
 * Wraps one lootbox item and, depending on its entity type, attaches either a trainings item
 * wrapper built here or a tactic item wrapper fetched by item id from the defensive or offensive
 * slot repository resolved through IoC.
 */
using Evmefen.Shared.UIEntities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class LootboxContentEntry
	{
		public LootboxContentEntry (Item item)
		{
            Item = item;

			// Item types other than these three get neither wrapper, so both wrapper properties
			// stay null.
			if (Item.Type == Shared.Enums.EntityType.TrainingsItem)
			{
				TrainingsitemWrapperBuilder builder = new TrainingsitemWrapperBuilder();

				builder.Trainingsitem = Item as TrainingsItem;
				TrainingsitemWrapper = TrainingsitemWrapper.CreateInstance(builder);
			}
			else if(Item.Type == Shared.Enums.EntityType.TaktikItemDefensiv)
			{
				TaktikItemWrapper = IoC.Get<IDefensivTaktikSlotRepository>().GetTaktikItemWrapper(Item.Id);
			}
			else if(Item.Type == Shared.Enums.EntityType.TaktikItemOffensiv)
			{
				TaktikItemWrapper = IoC.Get<IOffensivTaktikSlotRepository>().GetTaktikItemWrapper(Item.Id);
			}
		}

		public Item Item{ set; get; }
		public TrainingsitemWrapper TrainingsitemWrapper{ set; get; }
		public TaktikItemWrapper TaktikItemWrapper{ set; get; }
	}
}
