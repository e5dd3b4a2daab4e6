// Stand-in for Unity's Texture2D: a blank (white) image of a size; no pixels are kept.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Color GetPixel(int x, int y)
        {
            return Color.white;
        }

        public Texture2D() : this(1, 1)
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
