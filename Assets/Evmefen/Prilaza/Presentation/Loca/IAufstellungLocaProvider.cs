/*
 * Localized strings for the Kicker-aufstellen title and messages; a separate getter covers
 * FalschePos and SchonAufgestellt together.
 */
namespace Evmefen.Prilaza.Presentation.Loca
{
	public interface IAufstellungLocaProvider
	{
		string GetKickerAufstellenTitle();
		string GetKickerAufstellenFalschePos();
		string GetKickerAufstellenSchonAufgestellt();
		string GetKickerAufstellenFalschePosAndSchonAufgestellt();
	}
}
