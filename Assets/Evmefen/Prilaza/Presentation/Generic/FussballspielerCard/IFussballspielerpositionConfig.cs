/*
 * Config initialized from a Fussballspielerposition enum value.
 */
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
	public interface IFussballspielerpositionConfig
	{
		void Init(Fussballspielerposition fussballspieler);
	}
}
