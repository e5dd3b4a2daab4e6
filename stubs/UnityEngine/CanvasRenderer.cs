// Stand-in for Unity's CanvasRenderer: the component a UI Graphic draws through (nothing is drawn).
namespace UnityEngine
{
    public sealed class CanvasRenderer : Component
    {
    }
}
