/*
 * Config initialized from MyTeamUiSpielerstaerkeData.
 */
using Evmefen.Prilaza.Presentation.MyTeamUi;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
	public interface IFussballspielerBuffedStaerkeConfig
	{
		void Init(MyTeamUiSpielerstaerkeData data);
	}
}
