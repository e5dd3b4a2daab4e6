// Stand-in for Unity's UI Outline: a Shadow drawn on all sides (nothing is drawn).
namespace UnityEngine.UI
{
    public class Outline : Shadow
    {
    }
}
