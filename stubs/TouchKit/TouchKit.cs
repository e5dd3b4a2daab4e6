// Stand-in for prime31 TouchKit's TouchKit, a plain stand-in: it keeps the registered recognizers, and the player fires them with Tap, LongPress or Pan at a screen point (the game finds the touched object from Input.mousePosition).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unlike TouchKit, which reads touches in its Update each frame, this stub has no Update:
/// recognizers fire only when the player calls Tap, LongPress, Pan or LongPressAndPan.
/// </summary>
public class TouchKit : MonoBehaviour
{
    private static TouchKit touchKit;

    private static readonly List<TKAbstractGestureRecognizer> recognizers = new List<TKAbstractGestureRecognizer>();

    public static TouchKit instance
    {
        get
        {
            if (touchKit == null)
            {
                touchKit = new GameObject("TouchKit").AddComponent<TouchKit>();
                DontDestroyOnLoad(touchKit.gameObject);
            }

            return touchKit;
        }
    }

    public static void addGestureRecognizer(TKAbstractGestureRecognizer recognizer)
    {
        if (!recognizers.Contains(recognizer))
        {
            recognizers.Add(recognizer);
        }
    }

    public static void removeGestureRecognizer(TKAbstractGestureRecognizer recognizer)
    {
        recognizers.Remove(recognizer);
    }

    // Stand-in only: a short touch at a screen point (touch recognizers enter, taps are recognized, touch recognizers exit).
    public static void Tap(Vector2 position)
    {
        Touch(position, r => r.Tap());
    }

    // Stand-in only: a touch held at a screen point until long presses are recognized, then lifted.
    public static void LongPress(Vector2 position)
    {
        Touch(position, r => r.LongPress());
    }

    // Stand-in only: a touch dragged to a screen point, then lifted.
    public static void Pan(Vector2 position)
    {
        Touch(position, r => r.Pan());
    }

    // Stand-in only: a touch held at a screen point until long presses are recognized, then dragged, then lifted.
    public static void LongPressAndPan(Vector2 position)
    {
        Touch(position, r => r.LongPress(), r => r.Pan());
    }

    private static void Touch(Vector2 position, params Action<TKAbstractGestureRecognizer>[] gestures)
    {
        if (touchKit != null && !touchKit.gameObject.activeInHierarchy)
        {
            return;
        }

        var touched = recognizers.FindAll(x => x.Contains(position));
        Fire(touched, r => r.TouchBegan());
        foreach (var gesture in gestures)
        {
            Fire(touched, gesture);
        }

        Fire(touched, r => r.TouchEnded());
    }

    private static void Fire(List<TKAbstractGestureRecognizer> touched, Action<TKAbstractGestureRecognizer> step)
    {
        foreach (var recognizer in touched)
        {
            if (recognizers.Contains(recognizer))
            {
                step(recognizer);
            }
        }
    }
}
