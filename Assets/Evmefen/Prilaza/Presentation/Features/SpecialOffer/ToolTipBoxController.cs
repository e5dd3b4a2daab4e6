/*
 * Runs the base controller's initialization, then passes the given tooltip model to the view, in
 * that order.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.Main.Ui;
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.SpecialOffer
{
	public class ToolTipBoxController : BaseController<ToolTipBoxView>
	{
        public void Init(ToolTipBoxModel toolTip)
		{
		    base.Init();
            view.Init(toolTip);
		}
	}
}
