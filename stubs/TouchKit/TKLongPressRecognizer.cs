// Stand-in for prime31 TouchKit's TKLongPressRecognizer, a plain stand-in: recognized by a held touch, complete when it is lifted.
using System;

public class TKLongPressRecognizer : TKAbstractGestureRecognizer
{
    private bool recognized;

    public float minimumPressDuration = 0.5f;

    public event Action<TKLongPressRecognizer> gestureRecognizedEvent;

    public event Action<TKLongPressRecognizer> gestureCompleteEvent;

    public override void reset()
    {
        recognized = false;
    }

    internal override void LongPress()
    {
        recognized = true;
        var handler = gestureRecognizedEvent;
        if (handler != null)
        {
            handler(this);
        }
    }

    internal override void TouchEnded()
    {
        if (!recognized)
        {
            return;
        }

        recognized = false;
        var handler = gestureCompleteEvent;
        if (handler != null)
        {
            handler(this);
        }
    }
}
