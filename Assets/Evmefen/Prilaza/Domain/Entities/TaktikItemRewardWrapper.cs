/*
 * Wraps a TaktikItemWrapper as an item reward with a settable unlock state.
 */
namespace Evmefen.Prilaza.Domain.Entities
{
	public class TaktikItemRewardWrapper : EntityWrapper<TaktikItemWrapper>, IItemRewardWrapper
	{
		public TaktikItemRewardWrapper(TaktikItemWrapper taktikItemWrapper)
		{
			this.Entity = taktikItemWrapper;
		}

		public ItemFreischaltungState ItemFreischaltungState{ set; get; }
	}
}
