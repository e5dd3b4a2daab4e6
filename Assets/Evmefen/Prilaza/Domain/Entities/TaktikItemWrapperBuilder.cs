/*
 * Holds a tactic item and its amount; Build copies both onto the given wrapper and returns it.
 */
using System;

using Evmefen.Shared.Entities.Items;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class TaktikItemWrapperBuilder
	{
		public TaktikItemBase	Entity;
		public Int32			Amount;

		public TaktikItemWrapper Build(TaktikItemWrapper instance)
		{
			instance.Entity = Entity;
			instance.Amount = Amount;
			return instance;
		}
	}
}
