// Stand-in for iTween: MoveTo, ScaleTo and ShakeScale as a script on the object that moves the value
// over "time", ends exactly on the target, then sends "oncomplete" to "oncompletetarget". Not iTween's code.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable args;
    string kind;
    Vector3 from;
    int frame;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "position", args, target.transform.position);

    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args, target.transform.localScale);

    // A shake jiggles the scale by a shrinking part of amount, then puts it back.
    public static void ShakeScale(GameObject target, Vector3 amount, float time) =>
        Launch(target, "amount", Hash("amount", amount, "time", time), target.transform.localScale);

    static void Launch(GameObject target, string kind, Hashtable args, Vector3 from)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.from = from;
    }

    void Update()
    {
        int frames = Math.Max(1, Engine.Frames(Convert.ToSingle(args["time"])));
        float k = (float)++frame / frames;
        Vector3 to = (Vector3)args[kind];
        Vector3 value = kind == "amount" ? from + to * (frame % 2 == 0 ? 0.1f : -0.1f) * (1 - k) : from + (to - from) * k;
        if (frame >= frames)
        {
            value = kind == "amount" ? from : to;
        }
        if (kind == "position")
        {
            transform.position = value;
        }
        else
        {
            transform.localScale = value;
        }
        if (frame < frames)
        {
            return;
        }
        gameObject.components.Remove(this);
        if (args["oncomplete"] is string message)
        {
            ((GameObject)args["oncompletetarget"]).SendMessage(message);
        }
    }
}
