// Stand-in for the iTween tweening library (iTween): MoveTo, RotateBy and ScaleBy really tween the
// transform in scaled time, after an optional delay, then send "oncomplete" to the object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { Move, Rotate, Scale }

    [NonSerialized] bool configured;
    [NonSerialized] bool finished;
    [NonSerialized] bool begun;
    [NonSerialized] Kind kind;
    [NonSerialized] Hashtable args;
    [NonSerialized] float delay;
    [NonSerialized] float duration;
    [NonSerialized] float elapsed;
    [NonSerialized] string easeType;
    [NonSerialized] string onComplete;
    [NonSerialized] Vector3 from;
    [NonSerialized] Vector3 to;
    [NonSerialized] Quaternion fromRotation;
    [NonSerialized] Vector3 rotateDegrees;

    /// <summary>Builds a table from name, value, name, value, ...</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>"position": world position to move to.</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }

    /// <summary>"x", "y", "z": full turns to rotate by (0.25 is 90 degrees).</summary>
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }

    /// <summary>"x", "y", "z": factors to multiply the local scale by.</summary>
    public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        if (target == null || args == null)
            return;
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.delay = GetFloat(args, "delay", 0);
        object ease = Get(args, "easeType");
        tween.easeType = ease == null ? "linear" : ease.ToString();
        object complete = Get(args, "oncomplete");
        tween.onComplete = complete == null ? null : complete.ToString();
        tween.configured = true;
    }

    void Update()
    {
        if (finished)
            return;
        if (!configured)
        {
            // A copy made by Instantiate carries no tween.
            finished = true;
            Destroy(this);
            return;
        }
        elapsed += Time.deltaTime;
        if (elapsed < delay)
            return;
        if (!begun)
            Begin();
        float t = duration <= 0 ? 1 : (elapsed - delay) / duration;
        if (t >= 1)
        {
            Apply(1);
            finished = true;
            if (!string.IsNullOrEmpty(onComplete))
                gameObject.SendMessage(onComplete);
            Destroy(this);
            return;
        }
        Apply(Ease(easeType, t));
    }

    // Reads the start values when the tween starts (after its delay) and works out its duration.
    void Begin()
    {
        begun = true;
        float distance;
        switch (kind)
        {
            case Kind.Move:
                from = transform.position;
                to = (Vector3)Get(args, "position");
                distance = (to - from).magnitude;
                break;
            case Kind.Rotate:
                fromRotation = transform.localRotation;
                rotateDegrees = new Vector3(GetFloat(args, "x", 0) * 360f, GetFloat(args, "y", 0) * 360f, GetFloat(args, "z", 0) * 360f);
                distance = rotateDegrees.magnitude;
                break;
            default:
                from = transform.localScale;
                to = new Vector3(from.x * GetFloat(args, "x", 1), from.y * GetFloat(args, "y", 1), from.z * GetFloat(args, "z", 1));
                distance = (to - from).magnitude;
                break;
        }
        if (Get(args, "time") != null)
            duration = GetFloat(args, "time", 1);
        else if (Get(args, "speed") != null)
        {
            float speed = Math.Abs(GetFloat(args, "speed", 1));
            duration = speed > 0 ? distance / speed : 0;
        }
        else
            duration = 1;
    }

    void Apply(float e)
    {
        switch (kind)
        {
            case Kind.Move:
                transform.position = Lerp(from, to, e);
                break;
            case Kind.Rotate:
                transform.localRotation = fromRotation * Quaternion.Euler(rotateDegrees.x * e, rotateDegrees.y * e, rotateDegrees.z * e);
                break;
            default:
                transform.localScale = Lerp(from, to, e);
                break;
        }
    }

    // The end value exactly at the end, as the tween sets it.
    static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return t >= 1 ? b : Vector3.Lerp(a, b, t);
    }

    static float Ease(string type, float t)
    {
        switch (type)
        {
            case "easeInCubic":
                return t * t * t;
            case "easeOutCubic":
                t = 1 - t;
                return 1 - t * t * t;
            case "easeInOutCubic":
                if (t < 0.5f) return 4 * t * t * t;
                t = 2 - 2 * t;
                return 1 - t * t * t / 2;
            case "easeInOutSine":
                return (float)(-(Math.Cos(Math.PI * t) - 1) / 2);
            default:
                return t;
        }
    }

    // Hash makes the table ignore the keys' case.
    static object Get(Hashtable args, string key)
    {
        return args[key];
    }

    static float GetFloat(Hashtable args, string key, float fallback)
    {
        object v = Get(args, key);
        return v == null ? fallback : Convert.ToSingle(v, System.Globalization.CultureInfo.InvariantCulture);
    }
}
