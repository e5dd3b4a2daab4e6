// Stand-in for Unity's SerializeField attribute: a private field the engine keeps (JsonUtility, Instantiate, placeholders).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
