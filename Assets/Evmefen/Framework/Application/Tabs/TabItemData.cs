/*
 * Carries a tab's position and the total number of tabs; for the third of five tabs, TabIndex is 2
 * and TabCount is 5.
 */
namespace Evmefen.Framework.Application.Tabs
{
    public class TabItemData
    {
        public int TabIndex;
        public int TabCount;

        public TabItemData(int index, int count)
        {
            TabIndex = index;
            TabCount = count;
        }
    }
}
