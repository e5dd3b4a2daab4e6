/*
 * Match side: Heim is 0 and Auswaerts is 1.
 */
namespace Evmefen.Prilaza.Presentation.Generic.Spielzugformation
{
	public enum Fussballteam
	{
		Heim,
		Auswaerts
	}
}
