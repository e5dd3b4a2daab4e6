/*
 * Config initialized from a Fussballspieler entity.
 */
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
	public interface IFussballspielerConfig
	{
		void Init(Fussballspieler fussballspieler);
	}
}
