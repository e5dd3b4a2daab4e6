/*
 * Holds an Elo rating in a static field shared by all instances and clamps negatives to zero, so
 * -15 becomes 0. Set publishes RatingChanged after storing, while SetCache stores without
 * publishing.
 */
namespace Evmefen.Prilaza.Domain.Repositories
{
	using Platform;
	using Repositories.Contracts;
	using Shared.PublishSubscribe;
	using Shared.InversionOfControl;
	using Framework.Platform;
	
	public class EloRatingRepository : IEloRatingRepository
	{
		private static int cache;

		public int Get()
		{
			return cache;
		}

		public void SetCache(int eloRating)
		{
			cache = eloRating >= 0 ? eloRating : 0;
		}

		public void Set(int eloRating)
		{
			SetCache(eloRating);

			IoC.Get<IPublishSubscribe>().Publish(EloRatingRepositoryEvents.RatingChanged);
		}
	}
}
