// Stand-in for the iTween plugin: each tween is a component on its target that the engine's
// frames drive. MoveTo and ScaleTo take the "x" and "y" given; FadeFrom fades a SpriteRenderer in.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutBack }
    public enum LoopType { none, loop }

    Hashtable args;
    string property;
    float elapsed, fadeFrom, fadeTo;
    bool started;
    Vector3 from;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "position", args); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

    // Sets the sprite's alpha to "a" and brings it back to its own.
    public static void FadeFrom(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, "alpha", args);
        SpriteRenderer renderer = target.GetComponent<SpriteRenderer>();
        Color color = renderer.color;
        tween.fadeTo = color.a;
        tween.fadeFrom = color.a = tween.Get("a", 0f);
        renderer.color = color;
    }

    static iTween Launch(GameObject target, string property, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.property = property;
        tween.args = args;
        return tween;
    }

    float Get(string key, float otherwise) { return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise; }

    float Ease(float t)
    {
        // A missing "easetype" or any ease but easeInOutBack runs linear here, unlike iTween,
        // which eases a tween with no "easetype" by easeOutExpo.
        if (!EaseType.easeInOutBack.Equals(args["easetype"])) return t;
        const float s = 1.70158f * 1.525f;
        t *= 2f;
        if (t < 1f) return 0.5f * (t * t * ((s + 1f) * t - s));
        t -= 2f;
        return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float delay = Get("delay", 0f);
        if (elapsed < delay) return;
        float t = Math.Min(1f, (elapsed - delay) / Get("time", 1f)), eased = Ease(t);
        if (property == "alpha")
        {
            SpriteRenderer renderer = GetComponent<SpriteRenderer>();
            Color color = renderer.color;
            color.a = fadeFrom + (fadeTo - fadeFrom) * eased;
            renderer.color = color;
        }
        else
        {
            Vector3 value = property == "position" ? transform.position : transform.localScale;
            if (!started) from = value;
            started = true;
            if (args.Contains("x")) value.x = from.x + (Get("x", 0f) - from.x) * eased;
            if (args.Contains("y")) value.y = from.y + (Get("y", 0f) - from.y) * eased;
            if (property == "position") transform.position = value;
            else transform.localScale = value;
        }
        if (t < 1f) return;
        if (LoopType.loop.Equals(args["looptype"])) elapsed = delay;
        else Destroy(this);
    }
}
