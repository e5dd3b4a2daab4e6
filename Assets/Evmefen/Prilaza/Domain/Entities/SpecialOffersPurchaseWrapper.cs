/*
 * Bundles a special offer purchase with its player candidate and its lootbox content. All three
 * are set once in the constructor, because the setters are private.
 */
using Evmefen.Shared.Entities.SpecialOffers;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class SpecialOffersPurchaseWrapper : EntityWrapper<SpecialOfferPurchase>
	{
		public SpecialOffersPurchaseWrapper(SpecialOfferPurchase purchase, FussballspielerCandidate candidate, LootboxContentWrapper lootboxWrapper)
		{
			this.Entity = purchase;
			this.Candidate = candidate;
			this.LootboxWrapper = lootboxWrapper;
		}

		public FussballspielerCandidate Candidate{ private set; get; }

		public LootboxContentWrapper LootboxWrapper{ private set; get; }
	}
}
