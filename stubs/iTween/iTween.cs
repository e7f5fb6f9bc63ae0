// Stand-in for iTween, the older tween helper the game still calls (MoveTo, ScaleTo, Hash,
// GetSmoothPoints). Not the real library: written from the game's calls. Each tween is a hidden
// component on the moved object, so it runs on game time in that object's Update and dies with it.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind
    {
        Move,
        Scale
    }

    Kind kind;
    Vector3[] points;
    Vector3 toValue;
    Vector3 fromValue;
    float time = 1f;
    float speed = -1f;
    float delay;
    string onComplete;
    object onCompleteParams;
    GameObject onCompleteTarget;
    bool started;
    bool finished;
    float elapsed;
    float pathLength;
    readonly List<Vector3> samples = new List<Vector3>();
    readonly List<float> lengths = new List<float>();

    /// <summary>Pairs of name, value into the table MoveTo and ScaleTo read.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("iTween stand-in: Hash needs name, value pairs");
            return table;
        }
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Moves <paramref name="target"/> through "path" (Vector3[]) or to "position" in world
    /// space, taking "time" seconds (1 by default) or going at "speed" units a second, after
    /// "delay"; then sends "oncomplete" to "oncompletetarget" (the moved object by default).
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        if (target == null || args == null)
        {
            return;
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = Kind.Move;
        tween.Read(args);
        if (args.Contains("path"))
        {
            tween.points = args["path"] as Vector3[];
        }
        else if (args.Contains("position"))
        {
            object p = args["position"];
            tween.points = new[] { p is Transform ? ((Transform)p).position : (Vector3)p };
        }
        if (tween.points == null || tween.points.Length == 0)
        {
            Debug.LogError("iTween stand-in: MoveTo needs a path or a position");
            Destroy(tween);
        }
    }

    /// <summary>Scales <paramref name="target"/> to "scale" (Vector3) over "time" seconds.</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        if (target == null || args == null)
        {
            return;
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = Kind.Scale;
        tween.Read(args);
        Vector3 to = target.transform.localScale;
        if (args.Contains("scale"))
        {
            object s = args["scale"];
            to = s is Transform ? ((Transform)s).localScale : (Vector3)s;
        }
        if (args.Contains("x")) to.x = Convert.ToSingle(args["x"]);
        if (args.Contains("y")) to.y = Convert.ToSingle(args["y"]);
        if (args.Contains("z")) to.z = Convert.ToSingle(args["z"]);
        tween.toValue = to;
    }

    /// <summary>
    /// A smooth curve through <paramref name="points"/>: each stretch between two points is cut
    /// into <paramref name="subdivisions"/> pieces along a Catmull-Rom curve; the first and last
    /// points are kept.
    /// </summary>
    public static List<Vector3> GetSmoothPoints(Vector3[] points, int subdivisions)
    {
        List<Vector3> result = new List<Vector3>();
        if (points == null || points.Length == 0)
        {
            return result;
        }
        result.Add(points[0]);
        int steps = Math.Max(1, subdivisions);
        for (int i = 0; i < points.Length - 1; i++)
        {
            Vector3 p0 = points[Math.Max(0, i - 1)];
            Vector3 p1 = points[i];
            Vector3 p2 = points[i + 1];
            Vector3 p3 = points[Math.Min(points.Length - 1, i + 2)];
            for (int k = 1; k <= steps; k++)
            {
                result.Add(CatmullRom(p0, p1, p2, p3, k / (float)steps));
            }
        }
        return result;
    }

    void Read(Hashtable args)
    {
        if (args.Contains("time")) time = Convert.ToSingle(args["time"]);
        if (args.Contains("speed")) speed = Convert.ToSingle(args["speed"]);
        if (args.Contains("delay")) delay = Convert.ToSingle(args["delay"]);
        if (args.Contains("oncomplete")) onComplete = args["oncomplete"] as string;
        if (args.Contains("oncompleteparams")) onCompleteParams = args["oncompleteparams"];
        if (args.Contains("oncompletetarget")) onCompleteTarget = args["oncompletetarget"] as GameObject;
    }

    void Update()
    {
        if (finished)
        {
            return;
        }
        float dt = Time.deltaTime;
        if (!started)
        {
            delay -= dt;
            if (delay > 0f)
            {
                return;
            }
            dt = -delay;
            Begin();
        }
        elapsed += dt;
        float p = time <= 0f ? 1f : Math.Min(1f, elapsed / time);
        Apply(p);
        if (p >= 1f - 1e-6f)
        {
            Finish();
        }
    }

    void Begin()
    {
        started = true;
        if (kind == Kind.Scale)
        {
            fromValue = transform.localScale;
            if (speed > 0f)
            {
                time = (toValue - fromValue).magnitude / speed;
            }
            return;
        }
        fromValue = transform.position;
        List<Vector3> all = new List<Vector3>(points.Length + 1);
        if (points.Length == 1 || points[0] != fromValue)
        {
            all.Add(fromValue);
        }
        all.AddRange(points);
        Vector3[] line = all.ToArray();
        samples.AddRange(line.Length > 2 ? GetSmoothPoints(line, 10) : all);
        lengths.Add(0f);
        for (int i = 1; i < samples.Count; i++)
        {
            lengths.Add(lengths[i - 1] + (samples[i] - samples[i - 1]).magnitude);
        }
        pathLength = lengths[lengths.Count - 1];
        if (speed > 0f)
        {
            time = pathLength / speed;
        }
    }

    void Apply(float p)
    {
        if (kind == Kind.Scale)
        {
            transform.localScale = fromValue + (toValue - fromValue) * p;
            return;
        }
        transform.position = PointAt(p);
    }

    Vector3 PointAt(float p)
    {
        if (samples.Count == 1 || pathLength <= 0f || p >= 1f)
        {
            return samples[samples.Count - 1];
        }
        float d = p * pathLength;
        for (int i = 1; i < samples.Count; i++)
        {
            if (lengths[i] >= d)
            {
                float seg = lengths[i] - lengths[i - 1];
                float f = seg <= 0f ? 1f : (d - lengths[i - 1]) / seg;
                return samples[i - 1] + (samples[i] - samples[i - 1]) * f;
            }
        }
        return samples[samples.Count - 1];
    }

    void Finish()
    {
        finished = true;
        Destroy(this);
        if (string.IsNullOrEmpty(onComplete))
        {
            return;
        }
        GameObject receiver = onCompleteTarget != null ? onCompleteTarget : gameObject;
        if (onCompleteParams != null)
        {
            receiver.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            receiver.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
        }
    }

    static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        float t2 = t * t;
        float t3 = t2 * t;
        return 0.5f * ((2f * p1) + (-p0 + p2) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (-p0 + 3f * p1 - 3f * p2 + p3) * t3);
    }
}
