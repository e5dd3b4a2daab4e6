/*
 * Localized cash tooltip for a given amount, and its headline.
 */
namespace Evmefen.Prilaza.Presentation.Loca
{
	public interface IResourceLocaProvider
	{
		string GetCashTooltip(int currentCash);
		string GetCashHeadline();
	}
}
