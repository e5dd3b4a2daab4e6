/*
 * Config initialized from a FussballspielerCandidate.
 */
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
	public interface IFussballspielerCandidateConfig
	{
		void Init(FussballspielerCandidate fussballspieler);
	}
}
