// Stand-in for Unity's Mesh: a blank mesh.
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
    }
}
