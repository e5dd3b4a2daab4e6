/*
 * The contract for a tab's view: a setup call and a refresh call.
 */
namespace Evmefen.Framework.Presentation.Tabs
{
    public interface ITabView
    {
        void Init();
        void UpdateView();
    }
}
