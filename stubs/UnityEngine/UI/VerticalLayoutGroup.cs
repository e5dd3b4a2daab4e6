// Stand-in for Unity's UI VerticalLayoutGroup (no layout pass).
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : LayoutGroup
    {
    }
}
