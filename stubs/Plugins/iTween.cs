// Replacement for the iTween plug-in (a tweening library), written from the game's calls: Hash,
// MoveTo, ScaleTo, RotateTo, ValueTo (of a Vector2), Stop and EaseType.linear. Each tween is an
// iTween component on the target object; after `delay` seconds it changes the values over `time`
// seconds (by Time.deltaTime), with iTween's default easing (easeOutExpo) or linearly when
// `easetype` is EaseType.linear, ends exactly at the target values and removes itself.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear
    }

    private enum Kind
    {
        Move,
        Scale,
        Rotate,
        Value
    }

    private Kind kind;
    private Hashtable args;
    private float time;
    private float delay;
    private float elapsed;
    private bool started;
    private bool stopped;

    // Move, Scale, Rotate: start and end of the transform value; Value: start and end of the Vector2.
    private Vector3 from;
    private Vector3 to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Move);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Scale);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Rotate);
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Value);
    }

    // Ends every tween on the object at once; the values stay where they are.
    public static void Stop(GameObject target)
    {
        if (target == null)
        {
            return;
        }
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            if (!tween.stopped)
            {
                tween.stopped = true;
                Destroy(tween);
            }
        }
    }

    private static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = args.ContainsKey("time") ? ToFloat(args["time"]) : 1f;
        tween.delay = args.ContainsKey("delay") ? ToFloat(args["delay"]) : 0f;
    }

    private void Update()
    {
        if (stopped)
        {
            return;
        }
        elapsed += Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        if (!started)
        {
            started = true;
            Begin();
        }
        float t = time > 0f ? (elapsed - delay) / time : 1f;
        if (t >= 1f)
        {
            Apply(1f);
            stopped = true;
            Destroy(this);
        }
        else
        {
            Apply(t);
        }
    }

    // The start values are taken when the delay is over, the end values from the arguments
    // (an axis that is not given keeps its start value).
    private void Begin()
    {
        switch (kind)
        {
            case Kind.Move:
                from = IsLocal() ? transform.localPosition : transform.position;
                to = AxesTarget(from);
                break;
            case Kind.Scale:
                from = transform.localScale;
                to = AxesTarget(from);
                break;
            case Kind.Rotate:
                // The engine stand-in has no rotation hierarchy, so local and world angles agree.
                from = transform.localEulerAngles;
                to = AxesTarget(from);
                // Turn the short way round.
                from = new Vector3(ShortFrom(from.x, to.x), ShortFrom(from.y, to.y), ShortFrom(from.z, to.z));
                break;
            case Kind.Value:
                from = (Vector2)args["from"];
                to = (Vector2)args["to"];
                break;
        }
    }

    private void Apply(float t)
    {
        float eased = Ease(t);
        Vector3 value = t >= 1f ? to : new Vector3(
            from.x + (to.x - from.x) * eased,
            from.y + (to.y - from.y) * eased,
            from.z + (to.z - from.z) * eased);
        switch (kind)
        {
            case Kind.Move:
                if (IsLocal())
                {
                    transform.localPosition = value;
                }
                else
                {
                    transform.position = value;
                }
                break;
            case Kind.Scale:
                transform.localScale = value;
                break;
            case Kind.Rotate:
                transform.localEulerAngles = value;
                break;
            case Kind.Value:
                CallOnUpdate((Vector2)value);
                break;
        }
    }

    // The share of the way done at t (0..1 of the time): t for EaseType.linear, else easeOutExpo,
    // 1 - 2^(-10 t), which is exactly 1 at t = 1.
    private float Ease(float t)
    {
        if (t >= 1f)
        {
            return 1f;
        }
        if (args["easetype"] is EaseType.linear)
        {
            return t;
        }
        return 1f - (float)Math.Pow(2, -10 * t);
    }

    private void CallOnUpdate(object value)
    {
        string methodName = args["onupdate"] as string;
        if (string.IsNullOrEmpty(methodName))
        {
            return;
        }
        GameObject receiver = args["onupdatetarget"] as GameObject;
        if (receiver == null)
        {
            receiver = gameObject;
        }
        foreach (MonoBehaviour behaviour in receiver.GetComponents<MonoBehaviour>())
        {
            MethodInfo method = FindMethod(behaviour.GetType(), methodName);
            if (method != null)
            {
                method.Invoke(behaviour, new object[] { value });
            }
        }
    }

    // A method of that name with one parameter, of any visibility, declared on the type or a base type.
    private static MethodInfo FindMethod(Type type, string name)
    {
        for (; type != null; type = type.BaseType)
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (method.Name == name && method.GetParameters().Length == 1)
                {
                    return method;
                }
            }
        }
        return null;
    }

    private Vector3 AxesTarget(Vector3 start)
    {
        return new Vector3(
            args.ContainsKey("x") ? ToFloat(args["x"]) : start.x,
            args.ContainsKey("y") ? ToFloat(args["y"]) : start.y,
            args.ContainsKey("z") ? ToFloat(args["z"]) : start.z);
    }

    private bool IsLocal()
    {
        return args.ContainsKey("islocal") && (bool)args["islocal"];
    }

    private static float ShortFrom(float start, float end)
    {
        float difference = (end - start) % 360f;
        if (difference > 180f)
        {
            difference -= 360f;
        }
        else if (difference < -180f)
        {
            difference += 360f;
        }
        return end - difference;
    }

    private static float ToFloat(object value)
    {
        return Convert.ToSingle(value, CultureInfo.InvariantCulture);
    }
}
