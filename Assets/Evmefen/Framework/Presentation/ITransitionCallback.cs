/*
 * Hooks called at the end of hide and show transitions.
 */
namespace Evmefen.Framework.Presentation
{
    public interface ITransitionCallback
    {
        void OnHideEnded();
        void OnShowEnded();
    }
}
