// Stand-in for prime31 TouchKit's TKTapRecognizer, a plain stand-in: recognized by a short touch.
using System;

public class TKTapRecognizer : TKAbstractGestureRecognizer
{
    public event Action<TKTapRecognizer> gestureRecognizedEvent;

    /// <summary>
    /// Every Tap is recognized here, unlike TouchKit, which also checks the touch's duration and
    /// movement.
    /// </summary>
    internal override void Tap()
    {
        var handler = gestureRecognizedEvent;
        if (handler != null)
        {
            handler(this);
        }
    }
}
