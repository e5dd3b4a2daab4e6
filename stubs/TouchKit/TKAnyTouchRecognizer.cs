// Stand-in for prime31 TouchKit's TKAnyTouchRecognizer, a plain stand-in: entered when a touch begins in its area, exited when it ends.
using System;

public class TKAnyTouchRecognizer : TKAbstractGestureRecognizer
{
    public TKAnyTouchRecognizer(TKRect frame)
        : base(frame)
    {
    }

    public event Action<TKAnyTouchRecognizer> onEnteredEvent;

    public event Action<TKAnyTouchRecognizer> onExitedEvent;

    internal override void TouchBegan()
    {
        var handler = onEnteredEvent;
        if (handler != null)
        {
            handler(this);
        }
    }

    internal override void TouchEnded()
    {
        var handler = onExitedEvent;
        if (handler != null)
        {
            handler(this);
        }
    }
}
