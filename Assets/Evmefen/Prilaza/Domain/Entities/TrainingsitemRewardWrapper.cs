/*
 * Wraps a TrainingsitemWrapper as an item reward with a settable unlock state.
 */
namespace Evmefen.Prilaza.Domain.Entities
{
	public class TrainingsitemRewardWrapper : EntityWrapper<TrainingsitemWrapper>, IItemRewardWrapper
	{
		public TrainingsitemRewardWrapper(TrainingsitemWrapper trainingsitemWrapper)
		{
			this.Entity = trainingsitemWrapper;
		}

		public ItemFreischaltungState ItemFreischaltungState{ set; get; }
	}
}
