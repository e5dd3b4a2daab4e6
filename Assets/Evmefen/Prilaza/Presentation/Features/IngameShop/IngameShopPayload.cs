/*
 * Shop event payload: the event kind and, for container events, the container; the one-argument
 * constructor leaves Container null.
 */
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Presentation.Features.IngameShop
{
	public class IngameShopPayload
	{
		public IngameShopEvents Event;
		public IngameShopContainerWrapper Container;

		public IngameShopPayload(IngameShopEvents ev)
		{
			this.Event = ev;
		}

		public IngameShopPayload(IngameShopEvents ev, IngameShopContainerWrapper container) : this(ev)
		{
			this.Container = container;
		}
	}
}
