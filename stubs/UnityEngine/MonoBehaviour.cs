// Stand-in for Unity's MonoBehaviour (placeholder until the engine stand-in is written).
namespace UnityEngine
{
    public class MonoBehaviour
    {
    }
}
