// Stand-in for FullInspector's BaseBehavior, a plain stand-in: a MonoBehaviour (the inspector's own serialization is not needed here).
using UnityEngine;

namespace FullInspector
{
    public class BaseBehavior : MonoBehaviour
    {
    }
}
