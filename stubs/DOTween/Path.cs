// Stand-in for DOTween's path data (DG.Tweening.Plugins.Core.PathCore.Path) and the DOTweenPath
// component. Not the real library: a path is the start point plus the waypoints, walked at an even
// speed along straight lines (Linear) or a Catmull-Rom curve through the points (CatmullRom).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        readonly PathType type;
        readonly Vector3[] wps;
        readonly int resolution;

        // Filled by Prepared for one start point: the sampled polyline and its running lengths.
        Vector3 preparedStart;
        bool prepared;
        readonly List<Vector3> samples = new List<Vector3>();
        readonly List<float> lengths = new List<float>();

        public Path(PathType type, Vector3[] waypoints, int subdivisionsXSegment)
        {
            this.type = type;
            wps = waypoints == null ? new Vector3[0] : (Vector3[])waypoints.Clone();
            resolution = Math.Max(1, subdivisionsXSegment);
        }

        /// <summary>The total length, once prepared.</summary>
        public float Length
        {
            get { return lengths.Count == 0 ? 0f : lengths[lengths.Count - 1]; }
        }

        /// <summary>The sampled points from the start, once prepared.</summary>
        internal List<Vector3> Samples
        {
            get { return samples; }
        }

        /// <summary>Samples the path from <paramref name="start"/> through every waypoint.</summary>
        internal Path Prepared(Vector3 start)
        {
            if (prepared && preparedStart == start)
            {
                return this;
            }
            prepared = true;
            preparedStart = start;
            samples.Clear();
            lengths.Clear();

            List<Vector3> points = new List<Vector3>(wps.Length + 1);
            points.Add(start);
            points.AddRange(wps);

            samples.Add(points[0]);
            for (int i = 0; i < points.Count - 1; i++)
            {
                if (type == PathType.Linear)
                {
                    samples.Add(points[i + 1]);
                    continue;
                }
                Vector3 p0 = points[Math.Max(0, i - 1)];
                Vector3 p1 = points[i];
                Vector3 p2 = points[i + 1];
                Vector3 p3 = points[Math.Min(points.Count - 1, i + 2)];
                for (int k = 1; k <= resolution; k++)
                {
                    samples.Add(CatmullRom(p0, p1, p2, p3, k / (float)resolution));
                }
            }

            float total = 0f;
            lengths.Add(0f);
            for (int i = 1; i < samples.Count; i++)
            {
                total += (samples[i] - samples[i - 1]).magnitude;
                lengths.Add(total);
            }
            return this;
        }

        /// <summary>The point at a share 0..1 of the way along, by distance.</summary>
        internal Vector3 PointAt(float progress)
        {
            if (samples.Count == 0)
            {
                return Vector3.zero;
            }
            if (samples.Count == 1 || Length <= 0f)
            {
                return progress >= 1f ? samples[samples.Count - 1] : samples[0];
            }
            if (progress >= 1f)
            {
                return samples[samples.Count - 1];
            }
            float d = Math.Max(0f, progress) * Length;
            for (int i = 1; i < samples.Count; i++)
            {
                if (lengths[i] >= d)
                {
                    float seg = lengths[i] - lengths[i - 1];
                    float f = seg <= 0f ? 1f : (d - lengths[i - 1]) / seg;
                    Vector3 a = samples[i - 1];
                    Vector3 b = samples[i];
                    return a + (b - a) * f;
                }
            }
            return samples[samples.Count - 1];
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t;
            float t3 = t2 * t;
            return 0.5f * ((2f * p1) + (-p0 + p2) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (-p0 + 3f * p1 - 3f * p2 + p3) * t3);
        }
    }
}

namespace DG.Tweening
{
    /// <summary>
    /// A path laid out in the editor: the game only reads its waypoints.
    /// </summary>
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
    }
}
