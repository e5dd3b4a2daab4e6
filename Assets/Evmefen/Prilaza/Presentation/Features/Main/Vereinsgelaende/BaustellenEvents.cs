/*
 * Baustellen events: finish tapped, or hide the view.
 */
namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
	public enum BaustellenEvents
	{
		FertigstellenInteracted, HideView
	}
}
