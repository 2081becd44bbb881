// Stand-in for the iTween plug-in: MoveTo and ScaleTo bring the object to the target over "time",
// frame by frame, reading "x", "y", "z", "time", "islocal" and "easetype".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    bool scale, local;
    float duration, elapsed;
    string ease;

    public static void MoveTo(GameObject target, Hashtable args) { Begin(target, args, false); }
    public static void ScaleTo(GameObject target, Hashtable args) { Begin(target, args, true); }

    static void Begin(GameObject target, Hashtable args, bool scale)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.scale = scale;
        tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.from = tween.Current();
        Vector3 to = tween.from;
        if (args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) to.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) to.z = Convert.ToSingle(args["z"]);
        tween.to = to;
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        // Without "easetype" this stub moves linearly, and unknown names also fall back to linear;
        // iTween itself defaults to easeOutExpo.
        tween.ease = args.ContainsKey("easetype") ? ((string)args["easetype"]).ToLowerInvariant() : "linear";
    }

    Vector3 Current() { return scale ? transform.localScale : local ? transform.localPosition : transform.position; }

    float Ease(float t)
    {
        switch (ease)
        {
            case "easeoutcubic": return 1 - (1 - t) * (1 - t) * (1 - t);
            case "easeoutback": { const float s = 1.70158f; float u = t - 1; return u * u * ((s + 1) * u + s) + 1; }
            default: return t;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
        Vector3 v = from + (to - from) * Ease(t);
        if (scale) transform.localScale = v;
        else if (local) transform.localPosition = v;
        else transform.position = v;
        if (t >= 1) Destroy(this);
    }
}
