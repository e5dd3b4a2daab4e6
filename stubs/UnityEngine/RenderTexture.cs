// Stand-in for Unity's RenderTexture: a blank render target of a size.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        /// <summary>
        /// depth is ignored here; Unity sets the depth buffer's bits.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth)
        {
            this.format = format;
        }

        public RenderTextureFormat format { get; set; }
    }

    public enum RenderTextureFormat
    {
        ARGB32,
        Depth,
        ARGBHalf,
        Default = 7
    }
}
