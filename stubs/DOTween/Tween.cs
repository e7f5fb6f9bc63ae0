// Stand-in for DOTween's tween classes (Tween, Tweener, TweenerCore) and its hidden update
// component. Not the real library: a tween here waits out its delay, reads its start value when it
// starts, then each frame sets the eased value for the game time passed and fires its callbacks.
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
        public object target;
        public object id;
        public float timeScale = 1f;

        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = DOTween.defaultEaseType;
        internal AnimationCurve easeCurve;
        internal bool autoKill = DOTween.defaultAutoKill;
        internal bool independentUpdate;
        internal bool speedBased;
        internal bool relative;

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
        internal TweenCallback onStepComplete;
        internal TweenCallback onComplete;
        internal TweenCallback onKill;

        const double Epsilon = 1e-6;

        internal Tween(bool isSequence)
        {
            AutoPlay auto = DOTween.defaultAutoPlay;
            playing = auto == AutoPlay.All
                || (isSequence && auto == AutoPlay.AutoPlaySequences)
                || (!isSequence && auto == AutoPlay.AutoPlayTweeners);
        }

        internal bool Matches(object targetOrId)
        {
            return ReferenceEquals(target, targetOrId) || (id != null && id.Equals(targetOrId));
        }

        /// <summary>True once the Unity object the tween animates has been destroyed.</summary>
        internal bool TargetGone()
        {
            UnityEngine.Object o = target as UnityEngine.Object;
            return !ReferenceEquals(o, null) && o == null;
        }

        /// <summary>Reads start values (and, for a speed-based tween, its duration).</summary>
        internal abstract void Startup();

        /// <summary>Sets the animated values for a time inside one loop.</summary>
        internal abstract void ApplyAt(double loopTime, int loopIndex);

        internal double LoopDuration
        {
            get { return duration; }
        }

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
            double remaining = dt * timeScale;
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
                    Fire(onStepComplete);
                    if (!active)
                    {
                        return;
                    }
                    DoComplete();
                    return;
                }
                Fire(onStepComplete);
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

        internal void DoComplete()
        {
            complete = true;
            playing = false;
            Fire(onComplete);
            if (active && autoKill)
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

        /// <summary>Back to the start values, delay included, and playing.</summary>
        internal void DoRestart(bool includeDelay)
        {
            if (!active)
            {
                return;
            }
            position = 0;
            completedLoops = 0;
            complete = false;
            delayDone = !includeDelay;
            elapsedDelay = 0;
            if (started)
            {
                TryApply(0, 0);
            }
            playing = true;
        }

        internal void CompleteNow()
        {
            if (!active || complete || loops < 0)
            {
                return;
            }
            if (!TryStartup())
            {
                return;
            }
            delayDone = true;
            completedLoops = Math.Max(0, loops - 1);
            position = completedLoops * (double)duration;
            Advance(duration);
        }
    }

    /// <summary>A tween of one value from where it is at start to an end value.</summary>
    public abstract class Tweener : Tween
    {
        internal Tweener() : base(false)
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
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        public T1 startValue;
        public T2 endValue;
        public TPlugOptions plugOptions;

        /// <summary>start, end, eased progress 0..1 → value.</summary>
        internal Func<T1, T2, float, T1> evaluate;
        /// <summary>start, offset → end (SetRelative).</summary>
        internal Func<T1, T2, T2> makeRelative;
        /// <summary>start, end → distance (SetSpeedBased).</summary>
        internal Func<T1, T2, float> distance;
        /// <summary>Whether the ease curve applies (a punch keeps its own shape).</summary>
        internal bool eased = true;
        T2 givenEnd;

        internal TweenerCore(object target, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            givenEnd = endValue;
            this.duration = Math.Max(0f, duration);
        }

        internal override void Startup()
        {
            startValue = getter();
            endValue = relative && makeRelative != null ? makeRelative(startValue, givenEnd) : givenEnd;
            if (speedBased && distance != null)
            {
                // The number given as duration was a speed in units per second.
                float speed = duration;
                duration = speed <= 0f ? 0f : distance(startValue, endValue) / speed;
            }
        }

        internal override void ApplyAt(double loopTime, int loopIndex)
        {
            bool backwards = loopType == LoopType.Yoyo && (loopIndex % 2 == 1);
            double t = backwards ? duration - loopTime : loopTime;
            float p;
            if (eased)
            {
                p = EaseProgress(this, t);
            }
            else
            {
                p = duration <= 0f ? 1f : (float)Math.Max(0.0, Math.Min(1.0, t / duration));
            }
            setter(evaluate(startValue, endValue, p));
        }
    }

    /// <summary>The hidden component whose Update moves every tween on by the frame's game time.</summary>
    internal sealed class DOTweenRunner : MonoBehaviour
    {
        void Update()
        {
            TweenManager.Tick(this, Time.deltaTime, Time.unscaledDeltaTime);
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
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.Unset:
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - (float)Math.Pow(1f - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (float)Math.Pow(1f - t, 3);
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1f - (float)Math.Pow(1f - t, 4);
                case Ease.InOutQuart: return t < 0.5f ? 8f * (float)Math.Pow(t, 4) : 1f - 8f * (float)Math.Pow(1f - t, 4);
                default: return t;
            }
        }
    }
}
