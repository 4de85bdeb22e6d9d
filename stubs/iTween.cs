// Stand-in for the iTween plug-in, written from the game's calls (not iTween's source). Each tween is
// an iTween component on its object, stepped by the frame loop over its "time"; "onupdate" gets the
// current value each frame and "oncomplete" is sent to the object at the end. Keys ignore case.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Fakes each iTween call with one component per tween, which Update steps until done, then
/// destroys it before sending "oncomplete". Unlike iTween, it ignores "delay", "speed", "looptype",
/// "space" and the update and complete target keys, so every tween starts at once, runs for "time"
/// and reports only to its own object.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutBack }

    public enum LoopType { none }

    Hashtable args;
    string kind;
    float time, elapsed, applied;
    Vector3 start, shaken;
    Vector3[] path;
    bool stopped;

    public static Hashtable Hash(params object[] pairs)
    {
        var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        // An odd count silently drops the last key here, whereas iTween's Hash logs an error and
        // returns null.
        for (int i = 0; i + 1 < pairs.Length; i += 2)
        {
            hash[pairs[i]] = pairs[i + 1];
        }
        return hash;
    }

    /// <summary>Moves to a "position", or along a "path" of transforms.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, "MoveTo", args);
    }

    /// <summary>Moves by "x", "y", "z".</summary>
    public static void MoveAdd(GameObject target, Hashtable args)
    {
        Launch(target, "MoveAdd", args);
    }

    /// <summary>Turns by "x", "y", "z" degrees in the object's own space.</summary>
    public static void RotateAdd(GameObject target, Hashtable args)
    {
        Launch(target, "RotateAdd", args);
    }

    /// <summary>Shakes by up to "amount", less and less, back to where it would be.</summary>
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        Launch(target, "ShakePosition", args);
    }

    /// <summary>Counts "from" to "to", sending each value to "onupdate".</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, "ValueTo", args);
    }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = Number(args, "time", 1);
        tween.start = GetPosition(target, args);
        if (args["path"] is Transform[] nodes)
        {
            tween.path = new[] { tween.start }.Concat(nodes.Select(n => n.position)).ToArray();
        }
    }

    /// <summary>Steps toward "position" (or "x", "y", "z") by the fraction deltaTime / "time" of what remains.</summary>
    public static void MoveUpdate(GameObject target, Hashtable args)
    {
        Vector3 now = GetPosition(target, args);
        Vector3 to = args["position"] is Vector3 position ? position : new Vector3(Number(args, "x", now.x), Number(args, "y", now.y), Number(args, "z", now.z));
        SetPosition(target, args, now + (to - now) * Math.Min(1, Time.deltaTime / Number(args, "time", 1)));
    }

    /// <summary>Turns toward "looktarget" by the fraction deltaTime / "time" of what remains.</summary>
    public static void LookUpdate(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        Quaternion look = Quaternion.LookRotation((Vector3)args["looktarget"] - t.position);
        t.rotation = Quaternion.Slerp(t.rotation, look, Time.deltaTime / Number(args, "time", 1));
    }

    public static void Stop()
    {
        foreach (iTween tween in Running())
        {
            tween.Finish();
        }
    }

    public static void StopByName(string name)
    {
        foreach (iTween tween in Running().Where(t => (string)t.args["name"] == name))
        {
            tween.Finish();
        }
    }

    static List<iTween> Running()
    {
        return Engine.Live().SelectMany(g => g.components.OfType<iTween>()).Where(t => !t.stopped).ToList();
    }

    void Finish()
    {
        stopped = true;
        Destroy(this);
    }

    void Update()
    {
        if (stopped)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float t = Math.Min(elapsed / time, 1), eased = Ease(t), step = eased - applied;
        applied = eased;
        switch (kind)
        {
            case "MoveTo":
                SetPosition(gameObject, args, path != null ? Along(path, eased) : start + ((Vector3)args["position"] - start) * eased);
                break;
            case "MoveAdd":
                SetPosition(gameObject, args, GetPosition(gameObject, args) + Amount() * step);
                break;
            case "RotateAdd":
                transform.localRotation = transform.localRotation * Quaternion.Euler(Amount() * step);
                break;
            case "ShakePosition":
                Vector3 most = Amount() * (1 - t);
                Vector3 shake = new Vector3(Random.Range(-most.x, most.x), Random.Range(-most.y, most.y), Random.Range(-most.z, most.z));
                transform.position += shake - shaken;
                shaken = shake;
                break;
            case "ValueTo":
                float from = Number(args, "from", 0);
                if (args["onupdate"] is string update)
                {
                    gameObject.SendMessage(update, from + (Number(args, "to", 0) - from) * eased);
                }
                break;
        }
        if (t >= 1)
        {
            Finish();
            if (args["oncomplete"] is string message)
            {
                gameObject.SendMessage(message);
            }
        }
    }

    float Ease(float t)
    {
        // Any easetype except easeInOutBack runs linearly here, including when no easetype is
        // given; iTween's default is easeOutExpo.
        if (!(args["easetype"] is EaseType.easeInOutBack))
        {
            return t;
        }
        const float overshoot = 1.70158f * 1.525f;
        t *= 2;
        if (t < 1)
        {
            return t * t * ((overshoot + 1) * t - overshoot) / 2;
        }
        t -= 2;
        return (t * t * ((overshoot + 1) * t + overshoot) + 2) / 2;
    }

    Vector3 Amount()
    {
        return args["amount"] is Vector3 amount ? amount : new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
    }

    /// <summary>
    /// Moves along straight segments between the nodes, where iTween's paths follow a smoothed
    /// curve through them.
    /// </summary>
    static Vector3 Along(Vector3[] points, float fraction)
    {
        float left = fraction * Enumerable.Range(1, points.Length - 1).Sum(i => Vector3.Distance(points[i - 1], points[i]));
        for (int i = 1; i < points.Length; i++)
        {
            float length = Vector3.Distance(points[i - 1], points[i]);
            if (length > 0 && left <= length)
            {
                return points[i - 1] + (points[i] - points[i - 1]) * (left / length);
            }
            left -= length;
        }
        return points[points.Length - 1];
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args[key] == null ? fallback : Convert.ToSingle(args[key]);
    }

    static Vector3 GetPosition(GameObject target, Hashtable args)
    {
        return args["islocal"] is true ? target.transform.localPosition : target.transform.position;
    }

    static void SetPosition(GameObject target, Hashtable args, Vector3 value)
    {
        if (args["islocal"] is true)
        {
            target.transform.localPosition = value;
        }
        else
        {
            target.transform.position = value;
        }
    }
}
