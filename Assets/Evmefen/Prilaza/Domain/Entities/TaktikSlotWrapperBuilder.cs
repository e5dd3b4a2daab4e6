/*
 * Holds the slot entity, id, required building level, lock state and equipped item in public
 * fields. Build copies all five onto the given wrapper and returns that same instance.
 */
using System;

using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class TaktikSlotWrapperBuilder
	{
		public TaktikSlot			Entity;
		public Int32				SlotId;
		public GebaeudeStufe		RequiredGebaeudeStufe;
		public Boolean				IsLocked;
		public TaktikItemWrapper	EquippedItem;

		public TaktikSlotWrapper Build(TaktikSlotWrapper instance)
		{
			instance.Entity = Entity;
			instance.SlotId = SlotId;
			instance.RequiredGebaeudeStufe = RequiredGebaeudeStufe;
			instance.IsLocked = IsLocked;
			instance.EquippedItem = EquippedItem;
			return instance;
		}
	}
}
