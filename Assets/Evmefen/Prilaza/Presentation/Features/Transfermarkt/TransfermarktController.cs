/*
 * Tab controller that copies its CurrentAusbaustufe into the view before both view.Init and
 * view.UpdateView, so the view renders with whatever value was set on the controller beforehand.
 */
namespace Evmefen.Prilaza.Presentation.Features.Transfermarkt
{
    using Framework.Presentation.Tabs;

    public class TransfermarktController : TabController<TransfermarktView>
    {
        public int CurrentAusbaustufe { get; set; }

        public override void Init()
        {
            base.Init();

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
            view.CurrentAusbaustufe = CurrentAusbaustufe;
        }
    }
}
