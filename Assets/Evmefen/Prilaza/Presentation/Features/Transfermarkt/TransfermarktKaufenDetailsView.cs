/*
 * Details panel for the buy tab. After base initialization it sets buy-specific button and confirm
 * texts, and a purchase click raises a KaufeSpieler event carrying the shown candidate.
 */
namespace Evmefen.Prilaza.Presentation.Features.Transfermarkt
{
    public class TransfermarktKaufenDetailsView : TransfermarktDetailsView
    {
        public override void Init()
        {
            base.Init();

            PurchaseButtonText.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_BUYBUTTON_");
            ConfirmDescriptionText.text = Loca.Get("_TRANSFERMARKET_SCOUTINGOFFICE_CONFIRMBUYPLAYER_");
        }

        protected override void OnPurchaseButtonClick()
        {
            EventSystem.Notify(new TransfermarktEventPayload(TransfermarktEvents.KaufeSpieler, candidate));
        }
    }
}
