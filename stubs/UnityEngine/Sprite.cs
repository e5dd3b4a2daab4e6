// Stand-in for Unity's Sprite: a blank image, a part of a texture.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Texture2D textureValue;

        public Texture2D texture
        {
            get { return textureValue ?? (textureValue = new Texture2D { name = name }); }
        }

        public Rect rect { get; private set; }

        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { textureValue = texture, rect = rect, pivot = pivot, name = texture == null ? "" : texture.name };
        }

        /// <summary>
        /// pixelsPerUnit is dropped here; Unity keeps it to size the sprite in world units.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return Create(texture, rect, pivot);
        }
    }
}
