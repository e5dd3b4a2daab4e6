/*
 * Gives the overlay controller its view type; it adds nothing to BaseView.
 */
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.Overlay
{
	public class OverlayView : BaseView
	{
	}
}
