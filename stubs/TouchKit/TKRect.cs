// Stand-in for prime31 TouchKit's TKRect, a plain stand-in: a screen area.
using UnityEngine;

public struct TKRect
{
    public float x;

    public float y;

    public float width;

    public float height;

    public TKRect(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    internal bool contains(Vector2 point)
    {
        return point.x >= x && point.x <= x + width && point.y >= y && point.y <= y + height;
    }
}
