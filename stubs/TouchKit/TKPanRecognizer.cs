// Stand-in for prime31 TouchKit's TKPanRecognizer, a plain stand-in: recognized by a dragged touch.
using System;

public class TKPanRecognizer : TKAbstractGestureRecognizer
{
    public int minimumNumberOfTouches = 1;

    public TKPanRecognizer(float minPanDistanceCm = 0.5f)
    {
    }

    public event Action<TKPanRecognizer> gestureRecognizedEvent;

    internal override void Pan()
    {
        var handler = gestureRecognizedEvent;
        if (handler != null)
        {
            handler(this);
        }
    }
}
