// Stand-in for Unity's AudioClip: a blank clip.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; set; }
    }
}
