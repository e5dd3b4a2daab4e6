/*
 * Promotion config initialized from a FussballspielerCandidate.
 */
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerPromotionCard
{
	public interface IFussballspielerPromotionConfig
	{
		void Init(FussballspielerCandidate fussballspieler);
	}
}
