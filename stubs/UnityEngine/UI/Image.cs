// Stand-in for Unity's UI Image: holds its sprite, fill and image type.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        [SerializeField]
        private Sprite m_Sprite;

        private float fill = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Type type { get; set; }

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }

        /// <summary>
        /// When there is no sprite, Unity also falls back to the material's texture before the
        /// white one.
        /// </summary>
        public override Texture mainTexture
        {
            get { return m_Sprite == null ? s_WhiteTexture : m_Sprite.texture; }
        }
    }
}
