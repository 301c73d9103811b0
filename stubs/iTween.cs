// Replacement for the iTween tweening library, written from the game's calls: MoveTo, PunchScale
// and ShakePosition, run frame by frame over "time" seconds of game time, after "delay".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInOutExpo }

    enum Kind { Move, Punch, Shake }

    Kind kind;
    Hashtable args;
    float elapsed, time;
    Vector3 from, offset;

    public static Hashtable Hash(params object[] pairs)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2)
            table[pairs[i]] = pairs[i + 1];
        return table;
    }

    /// <summary>Moves the position to the given x, y and/or z along the easeInOutExpo curve.</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }

    /// <summary>Swings the scale out by the given amounts and back to where it was.</summary>
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Kind.Punch); }

    /// <summary>Shakes the position by random offsets within the given amounts, fading out.</summary>
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.Shake); }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = Get(args, "time", 1);
        tween.elapsed = -Get(args, "delay", 0);
    }

    static float Get(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    Vector3 Amounts(Vector3 otherwise)
    {
        return new Vector3(Get(args, "x", otherwise.x), Get(args, "y", otherwise.y), Get(args, "z", otherwise.z));
    }

    void Update()
    {
        bool starting = elapsed <= 0;
        elapsed += Time.deltaTime;
        if (elapsed < 0)
            return;
        if (starting)
        {
            from = kind == Kind.Punch ? transform.localScale : transform.position;
            // It takes over from a tween of its kind still running here, so a punch ends at the
            // scale that the object had before the first, and a shake where it was before.
            foreach (iTween old in gameObject.GetComponents<iTween>())
                if (old != this && old.kind == kind && old.enabled && old.elapsed > 0)
                {
                    if (kind == Kind.Punch)
                        from = old.from;
                    offset = old.offset;
                    old.enabled = false;
                    Destroy(old);
                }
        }
        float p = Mathf.Clamp01(elapsed / time);
        if (kind == Kind.Move)
            transform.position = Vector3.Lerp(from, Amounts(from), Ease(p));
        else if (kind == Kind.Punch)
            transform.localScale = from + Amounts(Vector3.zero) * (float)Math.Sin(Math.PI * p);
        else
        {
            Vector3 amounts = Amounts(Vector3.zero) * (1 - p);
            Vector3 shake = p < 1 ? new Vector3(UnityEngine.Random.Range(-amounts.x, amounts.x), UnityEngine.Random.Range(-amounts.y, amounts.y), UnityEngine.Random.Range(-amounts.z, amounts.z)) : Vector3.zero;
            transform.position += shake - offset;
            offset = shake;
        }
        if (p >= 1)
            Destroy(this);
    }

    /// <summary>easeInOutExpo, the one curve that the game asks for.</summary>
    float Ease(float p)
    {
        if (p <= 0 || p >= 1)
            return p;
        return p < 0.5f ? Mathf.Pow(2, 20 * p - 10) / 2 : (2 - Mathf.Pow(2, -20 * p + 10)) / 2;
    }
}
