// Stand-in for Unity's UI GridLayoutGroup (no layout pass).
namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
    }
}
