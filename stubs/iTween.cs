// Stand-in for the iTween plug-in: ScaleTo and MoveTo over the frames with the keys the game
// passes (time, x, y, looptype pingPong, easeType linear or spring, oncomplete, oncompletetarget).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable args;
    bool scale;
    Vector3 from;
    Vector3 to;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd count silently drops the last key here, whereas iTween's Hash logs an error and
        // returns null.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, true);
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false);
    }

    static void Launch(GameObject target, Hashtable args, bool scale)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.scale = scale;
        tween.from = scale ? target.transform.localScale : target.transform.position;
        tween.to = tween.from;
        if (args.Contains("x"))
        {
            tween.to.x = Convert.ToSingle(args["x"]);
        }
        if (args.Contains("y"))
        {
            tween.to.y = Convert.ToSingle(args["y"]);
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Math.Min(elapsed / Convert.ToSingle(args["time"]), 1);
        // spring overshoots the end and settles on it.
        if ((string)args["easeType"] == "spring")
        {
            t = 1 - (float)(Math.Cos(t * Math.PI * 3) * (1 - t) * (1 - t));
        }
        // Any easeType but spring runs linear here, whereas iTween with no easeType given uses
        // easeOutExpo.
        Vector3 value = from + (to - from) * t;
        if (scale)
        {
            transform.localScale = value;
        }
        else
        {
            transform.position = value;
        }
        if (elapsed < Convert.ToSingle(args["time"]))
        {
            return;
        }
        if ((string)args["looptype"] == "pingPong")
        {
            Vector3 swap = from;
            from = to;
            to = swap;
            elapsed = 0;
            return;
        }
        Destroy(this);
        if (args.Contains("oncomplete"))
        {
            GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            target.SendMessage((string)args["oncomplete"]);
        }
    }
}
