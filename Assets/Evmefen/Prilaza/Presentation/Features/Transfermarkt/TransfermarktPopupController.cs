/*
 * Controller for the transfer market popup. Init hands the model to the view before the view
 * initializes, and the popup always sorts at 3000 whatever order is requested.
 */
namespace Evmefen.Prilaza.Presentation.Features.Transfermarkt
{
    using Framework.Presentation;

    public class TransfermarktPopupController : BaseController<TransfermarktPopupView>
    {
        public TransfermarktPopupModel Model { get; set; }

        private const int FixedSortingOrder = 3000;

        public override void Init()
        {
            base.Init();
            SetupData();
            view.Init();
        }

        public override void SetSortingOrder(int orderPosition)
        {
            base.SetSortingOrder(FixedSortingOrder);
        }

        private void SetupData()
        {
            view.Model = Model;
        }
    }
}
