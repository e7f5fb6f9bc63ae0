// Stand-in for iTween, the older tween helper the game still calls (MoveTo, ScaleTo, Hash,
// GetSmoothPoints). Not the real library: written from the game's calls. Each tween is a hidden
// component on the moved object, so it runs on game time in that object's Update and dies with it.
// Paths are sampled and walked by the DOTween stand-in's Path.
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;

public class iTween : MonoBehaviour
{
    // A move has points (then a path once it starts); a scale has its end value.
    Vector3[] points;
    Path path;
    Vector3 toValue;
    Vector3 fromValue;
    float time;
    float speed;
    string onComplete;
    bool started;
    float elapsed;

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
    /// Moves <paramref name="target"/> through "path" (Vector3[]) in world space at "speed" units a
    /// second, then sends "oncomplete" to it.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.points = (Vector3[])args["path"];
        tween.speed = Convert.ToSingle(args["speed"]);
        tween.onComplete = args["oncomplete"] as string;
    }

    /// <summary>Scales <paramref name="target"/> to "scale" (Vector3) over "time" seconds.</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.toValue = (Vector3)args["scale"];
        tween.time = Convert.ToSingle(args["time"]);
    }

    /// <summary>
    /// A smooth curve through <paramref name="points"/>: each stretch between two points is cut
    /// into <paramref name="subdivisions"/> pieces along a Catmull-Rom curve; the first and last
    /// points are kept.
    /// </summary>
    public static List<Vector3> GetSmoothPoints(Vector3[] points, int subdivisions)
    {
        Vector3[] rest = new Vector3[points.Length - 1];
        Array.Copy(points, 1, rest, 0, rest.Length);
        return new List<Vector3>(new Path(PathType.CatmullRom, rest, subdivisions).Prepared(points[0]).Samples);
    }

    void Update()
    {
        if (!started)
        {
            Begin();
        }
        elapsed += Time.deltaTime;
        float p = time <= 0f ? 1f : Math.Min(1f, elapsed / time);
        if (path == null)
        {
            transform.localScale = fromValue + (toValue - fromValue) * p;
        }
        else
        {
            transform.position = path.PointAt(p);
        }
        if (p >= 1f - 1e-6f)
        {
            Finish();
        }
    }

    void Begin()
    {
        started = true;
        if (points == null)
        {
            fromValue = transform.localScale;
            return;
        }
        // The path starts where the object is, unless its first point is already there; more than
        // two points are joined by a smooth curve.
        Vector3 from = transform.position;
        List<Vector3> line = new List<Vector3>(points);
        if (points.Length == 1 || points[0] != from)
        {
            line.Insert(0, from);
        }
        path = new Path(line.Count > 2 ? PathType.CatmullRom : PathType.Linear, line.GetRange(1, line.Count - 1).ToArray(), 10).Prepared(line[0]);
        time = path.Length / speed;
    }

    void Finish()
    {
        Destroy(this);
        if (!string.IsNullOrEmpty(onComplete))
        {
            gameObject.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
        }
    }
}
