// Stand-in for DOTween (DG.Tweening), the tween engine the game animates with. Not the real
// library: written from the game's calls. Tweens run on game time from a hidden runner object and
// set the values they animate; see Tween.cs, Sequence.cs and ShortcutExtensions.cs.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using StandInSupport;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutSine,
        OutQuad,
        InOutQuad,
        InOutQuart
    }

    public enum AutoPlay
    {
        None,
        All
    }

    public enum PathType
    {
        Linear,
        CatmullRom
    }

    public enum PathMode
    {
        Full3D,
        Sidescroller2D
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    /// <summary>
    /// The global entry points: value tweens, sequences, and whether new tweens play by themselves.
    /// </summary>
    public static class DOTween
    {
        /// <summary>Which new tweens start playing by themselves.</summary>
        public static AutoPlay defaultAutoPlay = AutoPlay.All;

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return TweenValues.Float(null, getter, setter, endValue, duration);
        }

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            var t = new TweenerCore<int, int, NoOptions>(null, getter, setter, endValue, duration);
            // Whole numbers are rounded from the eased progress, as a counter shows them.
            t.evaluate = (s, e, p) => (int)System.Math.Round(s + (e - s) * (double)p);
            return TweenManager.Register(t);
        }

        /// <summary>An empty sequence; it plays once something is in it and it is playing.</summary>
        public static Sequence Sequence()
        {
            return TweenManager.Register(new Sequence());
        }
    }

    /// <summary>
    /// Keeps the live top-level tweens and moves them on each frame from a hidden runner object.
    /// </summary>
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static StandInRunner runner;

        internal static T Register<T>(T t) where T : Tween
        {
            StandInRunner.Ensure(ref runner, "[DOTween]", Tick, Forget);
            tweens.Add(t);
            return t;
        }

        /// <summary>The runner died with its world: its tweens go too, as when DOTween's own object dies.</summary>
        static void Forget()
        {
            foreach (Tween t in tweens)
            {
                t.active = false;
                t.playing = false;
            }
            tweens.Clear();
        }

        static void Tick()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && t.owner == null)
                {
                    t.Tick(Time.deltaTime);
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
    public struct FloatOptions { }
    public struct NoOptions { }
    public struct VectorOptions { }
    public struct ColorOptions { }
    public struct QuaternionOptions { }
    public struct PathOptions { }
}
