/*
 * Copies the current stage id and the season-close status onto the view, both before the view's
 * Init and before each UpdateView. This way the view always renders the values the controller
 * holds at that moment, so set both properties before either call.
 */
using Evmefen.Prilaza.Domain.Entities.Weltpokal;
using Evmefen.Framework.Presentation.Tabs;

namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
    public class WeltpokalController : TabController<WeltpokalView>
    {
        public WeltpokalSaisonAbschliessenStatus WeltpokalSaisonAbschliessenStatus { get; set; }

        public int CurrentStufeId { get; set; }

        public override void Init()
        {
            base.Init();

            // SetupData has to run first, so that the view already has its data while its Init
            // runs.
            SetupData();
            view.Init();
        }

        public override void UpdateView()
        {
            SetupData();
            view.UpdateView();
        }

        private void SetupData()
        {
            view.CurrentStufeId = CurrentStufeId;
            view.WeltpokalSaisonAbschliessenStatus = WeltpokalSaisonAbschliessenStatus;
        }
    }
}
