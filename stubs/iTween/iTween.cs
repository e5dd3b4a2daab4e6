// Stand-in for iTween, a plain stand-in: each tween is a component on its target, run on the engine's frames, taking the value from start to end over "time" after "delay" and calling onstart/onupdate/oncomplete (an Action<object>, or a method name sent to the target's components).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInCubic,
        easeOutCubic,
        easeOutCirc,
        easeInExpo,
        easeInOutExpo,
        easeInOutBack
    }

    private Hashtable args;

    private Func<Func<float, object>> prepare;

    private Func<float, object> apply;

    private float delay;

    private float time;

    private float elapsed;

    private bool stopped;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (var i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }

        return hash;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        var from = Convert.ToDouble(args["from"]);
        var to = Convert.ToDouble(args["to"]);
        Launch(target, args, () => e => (float)(from + (to - from) * e));
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var transform = target.transform;
        Launch(target, args, () =>
        {
            // A path is followed in straight segments starting at its first point, while iTween
            // runs a curved spline and by default first moves from the current position onto the
            // path.
            var path = args["path"] as Vector3[] ?? new[] { transform.position, EndVector(transform.position, args, "position") };
            return e =>
            {
                transform.position = AlongPath(path, e);
                return null;
            };
        });
    }

    public static void MoveBy(GameObject target, Vector3 amount, float time)
    {
        var transform = target.transform;
        Launch(target, Hash("time", time), () =>
        {
            var done = 0f;
            return e =>
            {
                transform.position += transform.rotation * (amount * (e - done));
                done = e;
                return null;
            };
        });
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        var transform = target.transform;
        Launch(target, args, () =>
        {
            var start = transform.localScale;
            var end = EndVector(start, args, "scale");
            return e =>
            {
                transform.localScale = start + (end - start) * e;
                return null;
            };
        });
    }

    public static void ColorTo(GameObject target, Hashtable args)
    {
        var renderer = target.GetComponent<Renderer>();
        Launch(target, args, () =>
        {
            if (renderer == null)
            {
                return e => null;
            }

            var start = renderer.material.color;
            // The target color is read from "to", and only this object's own renderer is tinted,
            // while iTween reads "color" (or r, g, b, a) and by default also tints children.
            var end = (Color)args["to"];
            return e =>
            {
                renderer.material.color = new Color(
                    start.r + (end.r - start.r) * e, start.g + (end.g - start.g) * e, start.b + (end.b - start.b) * e, start.a + (end.a - start.a) * e);
                return null;
            };
        });
    }

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween>())
        {
            tween.stopped = true;
            Destroy(tween);
        }
    }

    private static void Launch(GameObject target, Hashtable args, Func<Func<float, object>> prepare)
    {
        var tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.prepare = prepare;
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
    }

    private void Update()
    {
        if (stopped || prepare == null)
        {
            return;
        }

        if (apply == null)
        {
            delay -= Time.deltaTime;
            if (delay > 0f)
            {
                return;
            }

            apply = prepare();
            Callback("onstart", args["onstartparams"]);
        }
        else
        {
            elapsed += Time.deltaTime;
        }

        var progress = time <= 0f ? 1f : Math.Min(1f, elapsed / time);
        var value = apply(Ease(progress));
        Callback("onupdate", value ?? args["onupdateparams"]);
        if (progress >= 1f)
        {
            stopped = true;
            Callback("oncomplete", args["oncompleteparams"]);
            Destroy(this);
        }
    }

    private void Callback(string name, object value)
    {
        var callback = args[name];
        var action = callback as Action<object>;
        if (action != null)
        {
            action(value);
            return;
        }

        var method = callback as string;
        if (method != null)
        {
            Send(args[name + "target"] as GameObject ?? gameObject, method, value);
        }
    }

    private float Ease(float t)
    {
        if (t >= 1f)
        {
            return 1f;
        }

        const float back = 1.70158f * 1.525f;
        // Without an easetype, this stub eases linearly, while iTween defaults to easeOutExpo. It
        // also accepts only an EaseType value here, where iTween also takes the ease name as a
        // string.
        switch (args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear)
        {
            case EaseType.easeInCubic:
                return t * t * t;
            case EaseType.easeOutCubic:
                return 1f - (1f - t) * (1f - t) * (1f - t);
            case EaseType.easeOutCirc:
                return (float)Math.Sqrt(1f - (t - 1f) * (t - 1f));
            case EaseType.easeInExpo:
                return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
            case EaseType.easeInOutExpo:
                return t <= 0f ? 0f : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, 10 - 20 * t)) / 2f;
            case EaseType.easeInOutBack:
                return t < 0.5f
                    ? 2f * t * 2f * t * ((back + 1f) * 2f * t - back) / 2f
                    : ((2f * t - 2f) * (2f * t - 2f) * ((back + 1f) * (2f * t - 2f) + back) + 2f) / 2f;
            default:
                return t;
        }
    }

    private static Vector3 EndVector(Vector3 start, Hashtable args, string key)
    {
        var end = args.ContainsKey(key) ? (Vector3)args[key] : start;
        if (args.ContainsKey("x"))
        {
            end.x = Convert.ToSingle(args["x"]);
        }

        if (args.ContainsKey("y"))
        {
            end.y = Convert.ToSingle(args["y"]);
        }

        if (args.ContainsKey("z"))
        {
            end.z = Convert.ToSingle(args["z"]);
        }

        return end;
    }

    private static Vector3 AlongPath(Vector3[] path, float e)
    {
        var position = e * (path.Length - 1);
        var index = Math.Min((int)position, path.Length - 2);
        return path[index] + (path[index + 1] - path[index]) * (position - index);
    }

    // Like Unity's SendMessage (no receiver required): every component of the target with a method of that name gets the call.
    private static void Send(GameObject target, string methodName, object value)
    {
        foreach (var component in target.GetComponents<MonoBehaviour>())
        {
            var method = FindMethod(component.GetType(), methodName);
            if (method == null)
            {
                continue;
            }

            var parameters = method.GetParameters();
            method.Invoke(component, parameters.Length == 0 ? null : new[] { ConvertTo(value, parameters[0].ParameterType) });
        }
    }

    private static MethodInfo FindMethod(Type type, string methodName)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
        {
            var method = type.GetMethods(flags).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
            if (method != null)
            {
                return method;
            }
        }

        return null;
    }

    private static object ConvertTo(object value, Type type)
    {
        if (value == null || type.IsInstanceOfType(value))
        {
            return value == null && type.IsValueType ? Activator.CreateInstance(type) : value;
        }

        return Convert.ChangeType(value, type);
    }
}
