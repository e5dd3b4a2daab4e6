// Stand-in for Unity's MeshRenderer: a Renderer of a mesh; nothing is drawn.
namespace UnityEngine
{
    public sealed class MeshRenderer : Renderer
    {
    }
}
