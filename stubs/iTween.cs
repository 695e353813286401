// Stand-in for iTween, the tweening plugin: MoveBy and RotateTo run linearly, frame by frame, from a
// component that they add to the target, then send the oncomplete message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutSine }

    Hashtable args;
    bool rotate, begun;
    float wait, duration, elapsed;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Moves the target by x, y and z over time seconds (1 unless given).</summary>
    public static void MoveBy(GameObject target, Hashtable args) { Add(target, args, false); }

    /// <summary>Turns the axes given to those angles, at speed degrees a second or over time.</summary>
    public static void RotateTo(GameObject target, Hashtable args) { Add(target, args, true); }

    static void Add(GameObject target, Hashtable args, bool rotate)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.rotate = rotate;
        tween.wait = Number("delay", args, 0);
    }

    static float Number(string key, Hashtable args, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    bool local { get { return args.ContainsKey("islocal") && (bool)args["islocal"]; } }

    void Begin()
    {
        begun = true;
        duration = Number("time", args, 1);
        if (!rotate)
        {
            from = transform.position;
            to = from + new Vector3(Number("x", args, 0), Number("y", args, 0), Number("z", args, 0));
            return;
        }
        from = local ? transform.localEulerAngles : transform.eulerAngles;
        to = new Vector3(Turn("x", from.x), Turn("y", from.y), Turn("z", from.z));
        if (args.ContainsKey("speed"))
        {
            Vector3 d = to - from;
            duration = Math.Max(Math.Abs(d.x), Math.Max(Math.Abs(d.y), Math.Abs(d.z))) / Number("speed", args, 1);
        }
    }

    /// <summary>The angle to reach by the shorter way round, or the current one where the axis is not given.</summary>
    float Turn(string axis, float current)
    {
        return current + ((Number(axis, args, current) - current) % 360 + 540) % 360 - 180;
    }

    void Update()
    {
        if (wait > 0)
        {
            wait -= Time.deltaTime;
            return;
        }
        if (!begun) Begin();
        elapsed += Time.deltaTime;
        float k = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
        Vector3 now = from + (to - from) * k;
        if (!rotate) transform.position = now;
        else if (local) transform.localEulerAngles = now;
        else transform.eulerAngles = now;
        if (k < 1) return;
        gameObject.components.Remove(this);
        if (args.ContainsKey("oncomplete"))
            ((GameObject)args["oncompletetarget"] ?? gameObject).SendMessage((string)args["oncomplete"]);
    }
}
