/*
 * Transfer-market promotion config initialized from a candidate, its Resource price and the
 * isVerpflichtet flag.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerPromotionCard
{
	public interface IFussballspielerPromotionTransfermarktConfig
	{
		void Init(FussballspielerCandidate candidate, Resource price, bool isVerpflichtet);
	}
}
