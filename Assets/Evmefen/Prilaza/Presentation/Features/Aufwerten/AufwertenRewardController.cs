/*
 * Controller for the upgrade reward dialog that runs the base Init and then hands the model to its
 * AufwertenRewardView.
 */
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.Aufwerten
{
    public class AufwertenRewardController : BaseController<AufwertenRewardView>
    {
        public void Init(AufwertenModel model)
        {
            Init();
            view.Init(model);
        }
    }
}
