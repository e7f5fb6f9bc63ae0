// Stand-in for DOTween's tween classes (Tween, Tweener, TweenerCore). Not the real library: a tween
// here waits out its delay, reads its start value when it starts, then each frame sets the eased
// value for the game time passed and fires its callbacks.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Anything that runs on game time: a value tween or a sequence.
    /// </summary>
    public abstract class Tween
    {
        /// <summary>What the tween animates (a component, a material), or null for DOTween.To.</summary>
        internal object target;

        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve easeCurve;
        internal bool speedBased;

        internal bool active = true;
        internal bool playing;
        internal bool started;
        internal bool complete;
        internal bool delayDone;
        internal double elapsedDelay;
        internal double position;
        internal int completedLoops;
        internal Sequence owner;

        internal TweenCallback onStart;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal TweenCallback onKill;

        const double Epsilon = 1e-6;

        internal Tween()
        {
            playing = DOTween.defaultAutoPlay == AutoPlay.All;
        }

        /// <summary>True once the Unity object the tween animates has been destroyed.</summary>
        internal bool TargetGone()
        {
            return target is UnityEngine.Object o && o.destroyed;
        }

        /// <summary>Reads start values (and, for a speed-based tween, its duration).</summary>
        internal abstract void Startup();

        /// <summary>Sets the animated values for a time inside one loop.</summary>
        internal abstract void ApplyAt(double loopTime, int loopIndex);

        /// <summary>Delay plus every loop; an endless tween counts one loop (as inside a sequence).</summary>
        internal double FullDuration
        {
            get { return delay + duration * (loops < 0 ? 1 : loops); }
        }

        internal static float EaseProgress(Tween t, double loopTime)
        {
            float p = t.duration <= 0f ? 1f : (float)Math.Max(0.0, Math.Min(1.0, loopTime / t.duration));
            return Easing.Evaluate(t.ease, t.easeCurve, p);
        }

        /// <summary>Calls a tween callback; an exception in it is logged and the tween goes on.</summary>
        internal static void Fire(TweenCallback cb)
        {
            if (cb == null)
            {
                return;
            }
            try
            {
                cb();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween stand-in: a tween callback threw: " + e);
            }
        }

        /// <summary>Startup with the guard a destroyed target needs; false when the tween died.</summary>
        internal bool TryStartup()
        {
            if (started)
            {
                return true;
            }
            if (TargetGone())
            {
                DoKill(false, false);
                return false;
            }
            try
            {
                Startup();
            }
            catch (Exception e)
            {
                FailQuietly(e);
                return false;
            }
            started = true;
            Fire(onStart);
            return active;
        }

        internal bool TryApply(double loopTime, int loopIndex)
        {
            if (TargetGone())
            {
                DoKill(false, false);
                return false;
            }
            try
            {
                ApplyAt(loopTime, loopIndex);
            }
            catch (Exception e)
            {
                FailQuietly(e);
                return false;
            }
            return true;
        }

        void FailQuietly(Exception e)
        {
            // The setter or getter hit a destroyed or missing object: the tween stops, as DOTween's
            // safe mode does, without taking the frame down.
            if (!(e is NullReferenceException))
            {
                Debug.LogWarning("DOTween stand-in: a tween stopped: " + e.Message);
            }
            DoKill(false, false);
        }

        /// <summary>One frame of a top-level tween.</summary>
        internal void Tick(float dt)
        {
            if (!active || !playing || owner != null)
            {
                return;
            }
            if (TargetGone())
            {
                DoKill(false, false);
                return;
            }
            double remaining = dt;
            if (!delayDone)
            {
                elapsedDelay += remaining;
                if (elapsedDelay < delay - Epsilon)
                {
                    return;
                }
                remaining = Math.Max(0.0, elapsedDelay - delay);
                delayDone = true;
            }
            if (!TryStartup())
            {
                return;
            }
            Advance(remaining);
        }

        /// <summary>Moves the play head on, crossing loop ends and completing when due.</summary>
        internal void Advance(double dt)
        {
            double newPos = position + dt;
            while (active)
            {
                double loopEnd = (completedLoops + 1) * (double)duration;
                if (newPos < loopEnd - Epsilon)
                {
                    break;
                }
                if (!TryApply(duration, completedLoops))
                {
                    return;
                }
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops)
                {
                    position = loopEnd;
                    Fire(onUpdate);
                    if (!active)
                    {
                        return;
                    }
                    DoComplete();
                    return;
                }
                if (duration <= 0f)
                {
                    // An endless tween of no length would loop forever in one frame.
                    newPos = loopEnd;
                    position = newPos;
                    return;
                }
            }
            if (!active)
            {
                return;
            }
            position = newPos;
            if (TryApply(position - completedLoops * (double)duration, completedLoops))
            {
                Fire(onUpdate);
            }
        }

        /// <summary>Fires OnComplete, then the tween is killed.</summary>
        internal void DoComplete()
        {
            complete = true;
            playing = false;
            Fire(onComplete);
            if (active)
            {
                DoKill(false);
            }
        }

        /// <summary>
        /// Ends the tween; with <paramref name="completeFirst"/> its values jump to the end and its
        /// OnComplete runs before OnKill.
        /// </summary>
        internal virtual void DoKill(bool completeFirst, bool fireKill = true)
        {
            if (!active)
            {
                return;
            }
            if (completeFirst && !complete && !TargetGone())
            {
                if (TryStartup() && active)
                {
                    int lastLoop = loops < 0 ? completedLoops : Math.Max(0, loops - 1);
                    if (TryApply(duration, lastLoop))
                    {
                        complete = true;
                        Fire(onComplete);
                    }
                }
            }
            if (!active)
            {
                return;
            }
            active = false;
            playing = false;
            if (fireKill)
            {
                Fire(onKill);
            }
        }
    }

    /// <summary>A tween of one value from where it is at start to an end value.</summary>
    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>
    /// A value tween: <typeparamref name="T1"/> is the animated type, <typeparamref name="T2"/>
    /// the end value's (a path for DOPath), <typeparamref name="TPlugOptions"/> the options.
    /// </summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        readonly DOGetter<T1> getter;
        readonly DOSetter<T1> setter;
        readonly T2 endValue;
        T1 startValue;

        /// <summary>start, end, eased progress 0..1 → value.</summary>
        internal Func<T1, T2, float, T1> evaluate;
        /// <summary>start, end → distance (SetSpeedBased; a path has one).</summary>
        internal Func<T1, T2, float> distance;
        /// <summary>Whether the ease curve applies (a punch keeps its own shape).</summary>
        internal bool eased = true;

        internal TweenerCore(object target, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = Math.Max(0f, duration);
        }

        internal override void Startup()
        {
            startValue = getter();
            if (speedBased && distance != null)
            {
                // The number given as duration was a speed in units per second.
                float speed = duration;
                duration = speed <= 0f ? 0f : distance(startValue, endValue) / speed;
            }
        }

        internal override void ApplyAt(double loopTime, int loopIndex)
        {
            float p;
            if (eased)
            {
                p = EaseProgress(this, loopTime);
            }
            else
            {
                p = duration <= 0f ? 1f : (float)Math.Max(0.0, Math.Min(1.0, loopTime / duration));
            }
            setter(evaluate(startValue, endValue, p));
        }
    }

    /// <summary>Ease shapes: progress 0..1 in, eased progress out (0 at 0, 1 at 1).</summary>
    internal static class Easing
    {
        internal static float Evaluate(Ease ease, AnimationCurve curve, float t)
        {
            if (curve != null)
            {
                if (curve.length == 0)
                {
                    return t;
                }
                return curve.Evaluate(t);
            }
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            switch (ease)
            {
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InOutQuart: return t < 0.5f ? 8f * (float)Math.Pow(t, 4) : 1f - 8f * (float)Math.Pow(1f - t, 4);
                default: return t;
            }
        }
    }
}
