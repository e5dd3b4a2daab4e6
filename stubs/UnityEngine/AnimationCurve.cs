// Stand-in for Unity's AnimationCurve: keys joined by straight lines (EaseInOut eases with smoothstep).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        /// <summary>
        /// Keys here are bare time and value points with no tangents, joined by straight lines or
        /// smoothstep; Unity's curves interpolate their keyframes along tangents.
        /// </summary>
        private readonly List<Vector2> keys = new List<Vector2>();
        private bool smooth;

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            var curve = new AnimationCurve();
            curve.keys.Add(new Vector2(timeStart, valueStart));
            curve.keys.Add(new Vector2(timeEnd, valueEnd));
            return curve;
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            var curve = Linear(timeStart, valueStart, timeEnd, valueEnd);
            curve.smooth = true;
            return curve;
        }

        public float Evaluate(float time)
        {
            if (keys.Count == 0)
            {
                return 0f;
            }
            if (time <= keys[0].x)
            {
                return keys[0].y;
            }
            for (int i = 1; i < keys.Count; i++)
            {
                if (time <= keys[i].x)
                {
                    float t = (time - keys[i - 1].x) / (keys[i].x - keys[i - 1].x);
                    if (smooth)
                    {
                        t = t * t * (3f - 2f * t);
                    }
                    return keys[i - 1].y + (keys[i].y - keys[i - 1].y) * t;
                }
            }
            return keys[keys.Count - 1].y;
        }
    }
}
