/*
 * Controller that can also show a tab chosen by number.
 */
namespace Evmefen.Framework.Platform
{
    public interface ITabController : IController
    {
        void ShowTab(int tabNumber);
    }
}
