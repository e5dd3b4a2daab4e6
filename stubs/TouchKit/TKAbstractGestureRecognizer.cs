// Stand-in for prime31 TouchKit's TKAbstractGestureRecognizer, a plain stand-in: a recognizer with an optional screen area, told by TouchKit's stand-in hooks which part of a touch happens.
using UnityEngine;

public abstract class TKAbstractGestureRecognizer
{
    private readonly TKRect? boundaryFrame;

    protected TKAbstractGestureRecognizer(TKRect? boundaryFrame = null)
    {
        this.boundaryFrame = boundaryFrame;
    }

    public virtual void reset()
    {
    }

    internal bool Contains(Vector2 position)
    {
        return !boundaryFrame.HasValue || boundaryFrame.Value.contains(position);
    }

    internal virtual void TouchBegan()
    {
    }

    internal virtual void Tap()
    {
    }

    internal virtual void LongPress()
    {
    }

    internal virtual void Pan()
    {
    }

    internal virtual void TouchEnded()
    {
    }
}
