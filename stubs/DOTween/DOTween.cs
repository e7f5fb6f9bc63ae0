// Stand-in for DOTween (DG.Tweening), the tween engine the game animates with. Not the real
// library: written from the game's calls. Tweens run on game time from a hidden runner object and
// set the values they animate; see Tween.cs, Sequence.cs and ShortcutExtensions.cs.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InQuart,
        OutQuart,
        InOutQuart
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum AutoPlay
    {
        None,
        AutoPlaySequences,
        AutoPlayTweeners,
        All
    }

    public enum PathType
    {
        Linear,
        CatmullRom
    }

    public enum PathMode
    {
        Ignore,
        Full3D,
        TopDown2D,
        Sidescroller2D
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    /// <summary>
    /// The global entry points: value tweens, sequences, kills by target or id, and the defaults
    /// new tweens take.
    /// </summary>
    public static class DOTween
    {
        /// <summary>Which new tweens start playing by themselves.</summary>
        public static AutoPlay defaultAutoPlay = AutoPlay.All;
        public static bool defaultAutoKill = true;
        public static Ease defaultEaseType = Ease.OutQuad;

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return TweenValues.Float(null, getter, setter, endValue, duration);
        }

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            var t = new TweenerCore<int, int, NoOptions>(null, getter, setter, endValue, duration);
            // Whole numbers are rounded from the eased progress, as a counter shows them.
            t.evaluate = (s, e, p) => (int)System.Math.Round(s + (e - s) * (double)p);
            t.makeRelative = (s, e) => s + e;
            t.distance = (s, e) => System.Math.Abs(e - s);
            return TweenManager.Register(t);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return TweenValues.Vector(null, getter, setter, endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return TweenValues.Colour(null, getter, setter, endValue, duration);
        }

        /// <summary>An empty sequence; it plays once something is in it and it is playing.</summary>
        public static Sequence Sequence()
        {
            return TweenManager.Register(new Sequence());
        }

        /// <summary>
        /// Kills every top-level tween whose target or id is <paramref name="targetOrId"/>;
        /// with <paramref name="complete"/> they first jump to their end. Returns how many died.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null)
            {
                return 0;
            }
            int killed = 0;
            foreach (Tween t in TweenManager.Snapshot())
            {
                if (t.active && t.owner == null && t.Matches(targetOrId))
                {
                    t.DoKill(complete);
                    killed++;
                }
            }
            return killed;
        }

        public static int KillAll(bool complete = false)
        {
            int killed = 0;
            foreach (Tween t in TweenManager.Snapshot())
            {
                if (t.active && t.owner == null)
                {
                    t.DoKill(complete);
                    killed++;
                }
            }
            return killed;
        }

        /// <summary>True while a live tween has this target or id and is playing.</summary>
        public static bool IsTweening(object targetOrId)
        {
            foreach (Tween t in TweenManager.Snapshot())
            {
                if (t.active && t.playing && t.Matches(targetOrId))
                {
                    return true;
                }
            }
            return false;
        }

        public static int TotalPlayingTweens()
        {
            int n = 0;
            foreach (Tween t in TweenManager.Snapshot())
            {
                if (t.active && t.playing && t.owner == null)
                {
                    n++;
                }
            }
            return n;
        }
    }

    /// <summary>
    /// Keeps the live top-level tweens and the hidden runner object whose Update moves them on.
    /// </summary>
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenRunner runner;

        internal static T Register<T>(T t) where T : Tween
        {
            EnsureRunner();
            tweens.Add(t);
            return t;
        }

        internal static List<Tween> Snapshot()
        {
            return new List<Tween>(tweens);
        }

        internal static int Count
        {
            get { return tweens.Count; }
        }

        /// <summary>
        /// The runner lives on a DontDestroyOnLoad object; a new engine boot destroys every
        /// object, so it is made again on the next tween.
        /// </summary>
        internal static void EnsureRunner()
        {
            if (runner == null)
            {
                if (!ReferenceEquals(runner, null))
                {
                    // The runner was destroyed (a new engine boot destroys every object): the
                    // tweens of that world go with it, as they do when DOTween's own object dies.
                    foreach (Tween t in tweens)
                    {
                        t.active = false;
                        t.playing = false;
                    }
                    tweens.Clear();
                }
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenRunner>();
            }
        }

        internal static void Tick(DOTweenRunner caller, float dt, float unscaledDt)
        {
            if (caller != runner)
            {
                return;
            }
            foreach (Tween t in Snapshot())
            {
                if (t.active && t.owner == null)
                {
                    t.Tick(t.independentUpdate ? unscaledDt : dt);
                }
            }
            tweens.RemoveAll(t => !t.active || t.owner != null);
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { public bool snapping; }
    public struct NoOptions { }
    public struct VectorOptions { public bool snapping; }
    public struct ColorOptions { public bool alphaOnly; }
    public struct QuaternionOptions { public RotateMode rotateMode; }
    public struct PathOptions { public PathMode mode; }
}
