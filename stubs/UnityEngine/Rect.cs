// Stand-in for Unity's Rect: position and size.
namespace UnityEngine
{
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Vector2 position
        {
            get { return new Vector2(x, y); }
            set { x = value.x; y = value.y; }
        }

        /// <summary>
        /// These properties are read-only here, while Unity's size, min, max and edge properties
        /// also have setters.
        /// </summary>
        public Vector2 size
        {
            get { return new Vector2(width, height); }
        }

        public Vector2 min
        {
            get { return new Vector2(x, y); }
        }

        public Vector2 max
        {
            get { return new Vector2(x + width, y + height); }
        }

        public float xMin
        {
            get { return x; }
        }

        public float yMin
        {
            get { return y; }
        }

        public float xMax
        {
            get { return x + width; }
        }

        public float yMax
        {
            get { return y + height; }
        }
    }
}
