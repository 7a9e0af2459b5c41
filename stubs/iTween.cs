// Stand-in for the iTween tween library: a small working replacement. Each tween is a component on the
// object it moves, stepped every frame over its time (after its delay), linear or easeOutBack, and
// removed when it ends or is stopped.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutBack }

    enum Kind { Move, Scale, Rotate }

    Kind kind;
    Vector3 from, to;
    float startTime, delay, time;
    EaseType ease;
    bool begun;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        // A missing "easetype" gives linear here, and so do the three shorter overloads, while
        // iTween's own default ease is easeOutExpo.
        Add(target, Kind.Move, (Vector3)args["position"], Convert.ToSingle(args["time"]), Convert.ToSingle(args["delay"]),
            args["easetype"] is EaseType ease ? ease : EaseType.linear);
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { Add(target, Kind.Move, position, time, 0, EaseType.linear); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { Add(target, Kind.Scale, scale, time, 0, EaseType.linear); }
    public static void RotateAdd(GameObject target, Vector3 amount, float time) { Add(target, Kind.Rotate, amount, time, 0, EaseType.linear); }

    public static void Stop(GameObject target, bool includeChildren)
    {
        foreach (var tween in target.components.OfType<iTween>().ToArray()) DestroyImmediate(tween);
        if (includeChildren)
            foreach (var child in target.children.ToArray()) Stop(child, true);
    }

    static void Add(GameObject target, Kind kind, Vector3 to, float time, float delay, EaseType ease)
    {
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.to = to;
        tween.time = time;
        tween.delay = delay;
        tween.ease = ease;
        tween.startTime = Time.time;
    }

    Vector3 Value
    {
        get { return kind == Kind.Move ? transform.position : kind == Kind.Scale ? transform.localScale : transform.eulerAngles; }
        set
        {
            if (kind == Kind.Move) transform.position = value;
            else if (kind == Kind.Scale) transform.localScale = value;
            else transform.eulerAngles = value;
        }
    }

    void Update()
    {
        float elapsed = Time.time - startTime - delay;
        if (elapsed < 0) return;
        if (!begun)
        {
            begun = true;
            from = Value;
            if (kind == Kind.Rotate) to = from + to;
        }
        float p = Math.Min(1, elapsed / time);
        if (ease == EaseType.easeOutBack)
        {
            const float s = 1.70158f;
            p -= 1;
            p = p * p * ((s + 1) * p + s) + 1;
        }
        Value = from + (to - from) * p;
        if (elapsed >= time) Destroy(this);
    }
}
