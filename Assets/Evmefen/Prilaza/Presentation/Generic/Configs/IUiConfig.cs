/*
 * Config that refreshes its view from a single on/off flag.
 */
namespace Evmefen.Prilaza.Presentation.Generic.Configs
{
	public interface IUiConfig
	{
		void UpdateView(bool isOn);
	}
}
