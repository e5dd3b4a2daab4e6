/*
 * Groups the tactic slots, the available tactic items and an offensive flag.
 */
using System;
using System.Collections.Generic;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class TaktikModel
	{
		public List<TaktikSlotWrapper> Slots{ set; get; }

		/// <summary>
		/// Die verfügbaren Taktikitems
		/// </summary>
		public List<TaktikItemWrapper> Items{ set; get; }

		public Boolean IsOffensiv{ set; get; }
	}
}
