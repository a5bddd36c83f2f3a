// Stand-in for iTween (Bob Berkebile's tweening library for Unity): MoveTo, ScaleTo, RotateTo,
// ShakePosition and ValueTo add an iTween component to the target that runs the tween over frames
// ("delay", then "time" seconds shaped by "easetype"), sends "onupdate"/"oncomplete" as iTween does
// and then removes itself; Stop removes the tweens of an object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad,
        easeOutQuad,
        easeInCubic,
        easeOutCubic,
        easeInOutCubic,
        easeInSine,
        linear,
    }

    private string type;
    private Hashtable args;
    private float delay;
    private float time;
    private float elapsed;
    private bool begun;
    private bool isLocal;
    private Vector3 from;
    private Vector3 to;
    private Vector3[] path;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, "move", args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, "scale", args);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, "rotate", args);
    }

    public static void ShakePosition(GameObject target, Hashtable args)
    {
        Launch(target, "shake", args);
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, "value", args);
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
            Destroy(tween);
    }

    private static void Launch(GameObject target, string type, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.args = args;
        tween.delay = Number("delay", 0f, args);
        tween.time = Number("time", 1f, args);
        tween.isLocal = args["islocal"] is bool local && local;
    }

    private static float Number(string key, float otherwise, Hashtable args)
    {
        return args[key] == null ? otherwise : Convert.ToSingle(args[key]);
    }

    private void Update()
    {
        if (args == null)
            return; // added without a tween (GetComponent on a placeholder): nothing to run
        if (delay > 0f)
        {
            delay -= Time.deltaTime;
            return;
        }
        if (!begun)
        {
            Begin();
            begun = true;
        }
        elapsed += Time.deltaTime;
        float t = time > 0f ? Math.Min(1f, elapsed / time) : 1f;
        Apply(t);
        if (t >= 1f)
        {
            Send("oncomplete", "oncompletetarget", args["oncompleteparams"]);
            Destroy(this);
        }
    }

    // Start values are taken when the tween starts to run, after its delay.
    private void Begin()
    {
        switch (type)
        {
            case "move":
            case "shake":
                from = isLocal ? transform.localPosition : transform.position;
                to = Target(type == "move" ? "position" : "amount");
                if (args["path"] is Vector3[] points)
                {
                    path = new Vector3[points.Length + 1];
                    path[0] = from;
                    points.CopyTo(path, 1);
                }
                break;
            case "scale":
                from = transform.localScale;
                to = Target("scale");
                break;
            case "rotate":
                from = isLocal ? transform.localEulerAngles : transform.eulerAngles;
                to = Target("rotation");
                break;
            case "value":
                from = new Vector3(Number("from", 0f, args), 0f, 0f);
                to = new Vector3(Number("to", 0f, args), 0f, 0f);
                break;
        }
    }

    // The end value: args[key] as a whole, or the start value with "x", "y", "z" put in.
    private Vector3 Target(string key)
    {
        if (args[key] is Vector3 value) return value;
        return new Vector3(Number("x", from.x, args), Number("y", from.y, args), Number("z", from.z, args));
    }

    private void Apply(float t)
    {
        float e = Ease(t);
        Vector3 now = from + (to - from) * e;
        switch (type)
        {
            case "move":
                SetPosition(path != null ? PathPoint(e) : now);
                break;
            case "shake":
                // a random offset within the amount, fading out; the object ends where it was
                float fade = 1f - t;
                SetPosition(from + new Vector3(to.x * UnityEngine.Random.Range(-fade, fade), to.y * UnityEngine.Random.Range(-fade, fade), to.z * UnityEngine.Random.Range(-fade, fade)));
                break;
            case "scale":
                transform.localScale = now;
                break;
            case "rotate":
                if (isLocal) transform.localEulerAngles = now;
                else transform.eulerAngles = now;
                break;
            case "value":
                Send("onupdate", "onupdatetarget", now.x);
                break;
        }
    }

    private void SetPosition(Vector3 position)
    {
        if (isLocal) transform.localPosition = position;
        else transform.position = position;
    }

    // The point at fraction f of the path's length (straight lines between its points).
    private Vector3 PathPoint(float f)
    {
        float total = 0f;
        for (int i = 1; i < path.Length; i++)
            total += (path[i] - path[i - 1]).magnitude;
        float left = f * total;
        for (int i = 1; i < path.Length; i++)
        {
            float length = (path[i] - path[i - 1]).magnitude;
            if (left <= length && length > 0f)
                return path[i - 1] + (path[i] - path[i - 1]) * (left / length);
            left -= length;
        }
        return path[path.Length - 1];
    }

    private float Ease(float t)
    {
        if (!(args["easetype"] is EaseType ease))
            return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t); // iTween's default, easeOutExpo
        switch (ease)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutCubic: return 1f + (t - 1f) * (t - 1f) * (t - 1f);
            case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f + 4f * (t - 1f) * (t - 1f) * (t - 1f);
            case EaseType.easeInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
            default: return t;
        }
    }

    // Sends the method named by args[methodKey] to args[targetKey] (by default the tweened object).
    private void Send(string methodKey, string targetKey, object value)
    {
        if (!(args[methodKey] is string method) || method.Length == 0) return;
        GameObject target = args[targetKey] as GameObject;
        if (target == null) target = gameObject;
        target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }
}
