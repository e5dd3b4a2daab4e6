/*
 * Localized labels for the Ok, Cancel, Yes and No buttons.
 */
namespace Evmefen.Prilaza.Presentation.Loca
{
	public interface IInterfaceButtonLocaProvider
	{
		string GetOkButton();
		string GetCancelButton();
		string GetYesButton();
		string GetNoButton();
	}
}
