// Stand-in for Unity's UI RawImage: holds its texture.
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }

        public override Texture mainTexture
        {
            get { return texture ?? s_WhiteTexture; }
        }
    }
}
