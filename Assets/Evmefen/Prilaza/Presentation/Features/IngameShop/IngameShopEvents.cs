/*
 * Shop events: container selected or bought, and in-app payment initialized.
 */
namespace Evmefen.Prilaza.Presentation.Features.IngameShop
{
    public enum IngameShopEvents
    {
        ContainerSelected, ContainerBought, InAppPaymentInitialized
    }
}
