/*
 * Wraps a tactic slot with its id, required building level, lock state and equipped item, all
 * filled in by TaktikSlotWrapperBuilder.
 */
using System;

using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class TaktikSlotWrapper : EntityWrapper<TaktikSlot>
	{
		public Int32 SlotId{ set; get; }

		public GebaeudeStufe RequiredGebaeudeStufe{ set; get; }

		public Boolean IsLocked{ set; get; }

		public TaktikItemWrapper EquippedItem{ set; get; }

		public static TaktikSlotWrapper CreateInstance(TaktikSlotWrapperBuilder builder)
		{
			return builder.Build(new TaktikSlotWrapper());
		}
	}
}
