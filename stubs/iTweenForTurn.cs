// Stand-in for the iTween tween library, under the name the scripts call (outside code: a small
// working replacement). Each tween changes its value linearly over its time in the player loop.
using System;
using System.Collections;
using UnityEngine;

public class iTweenForTurn : MonoBehaviour
{
    float duration;
    double start;
    Action<float> apply;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Vector3 from = target.transform.position;
        Run(target, time, t => target.transform.position = from + (position - from) * t);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Vector3 from = target.transform.localScale;
        Run(target, time, t => target.transform.localScale = from + (scale - from) * t);
    }

    /// <summary>Turns by the amount and back again over the time.</summary>
    public static void PunchRotation(GameObject target, Vector3 amount, float time)
    {
        Vector3 from = target.transform.eulerAngles;
        Run(target, time, t => target.transform.eulerAngles = from + amount * (1f - Math.Abs(2f * t - 1f)));
    }

    /// <summary>Sends the "onUpdate" method of the target the value each frame, an int when
    /// "from" and "to" are ints, and ends on "to".</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
        bool whole = args["from"] is int && args["to"] is int;
        Run(target, Convert.ToSingle(args["time"]), t =>
        {
            float value = from + (to - from) * t;
            target.SendMessage((string)args["onUpdate"], whole ? (object)(int)Math.Round(value) : value);
        });
    }

    static void Run(GameObject target, float time, Action<float> apply)
    {
        if (time <= 0f)
        {
            apply(1f);
            return;
        }
        iTweenForTurn tween = target.AddComponent<iTweenForTurn>();
        tween.duration = time;
        tween.start = Engine.time;
        tween.apply = apply;
    }

    void Update()
    {
        double elapsed = Engine.time - start + 1e-4;
        apply((float)Math.Min(1.0, elapsed / duration));
        if (elapsed >= duration) Destroy(this);
    }
}
