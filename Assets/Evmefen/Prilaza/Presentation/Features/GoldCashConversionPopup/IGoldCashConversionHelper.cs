/*
 * Callbacks for the end of a gold-cash conversion, whether completed or aborted.
 */
namespace Evmefen.Prilaza.Presentation.Features.GoldCashConversionPopup
{
    public interface IGoldCashConversionHelper
    {
        void OnGoldCashConversionComplete();
        void OnGoldCashConversionAborted();
    }
}
