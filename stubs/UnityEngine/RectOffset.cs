// Stand-in for Unity's RectOffset: left, right, top and bottom insets.
namespace UnityEngine
{
    public class RectOffset
    {
        public int left { get; set; }

        public int right { get; set; }

        public int top { get; set; }

        public int bottom { get; set; }
    }
}
