/*
 * Controller for the building upgrade screen that forwards its model and update requests straight
 * to its AufwertenView.
 */
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.Aufwerten
{
    public class AufwertenController : BaseController<AufwertenView>
    {
        /// <summary>
        /// Runs the base Init before passing the model on, so the view receives its data only after
        /// the controller's own setup.
        /// </summary>
        public void Init(AufwertenModel model)
        {
            Init();
            view.Init(model);
        }

        public void UpdateCostsPanelAndAufwertenButton(AufwertenModel model)
        {
            view.UpdateCostsPanelAndAufwertenButton(model);
        }

        public void ShowFlyOutText()
        {
            view.ShowFlyOutText();
        }
    }
}
