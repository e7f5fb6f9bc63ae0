// Stand-in for DOTween's Sequence: a timeline of tweens and callbacks. Not the real library: each
// frame the sequence moves its play head and puts every tween in it at its own local time, and
// fires each callback once per loop when the head passes it.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public Tween tween;
            public TweenCallback callback;
            public double start;
            public bool done;
        }

        readonly List<Item> items = new List<Item>();
        double lastInsertStart;
        int currentLoop = -1;

        internal Sequence() : base(true)
        {
            ease = Ease.Linear;
        }

        /// <summary>Adds a tween after everything already in the sequence.</summary>
        public Sequence Append(Tween t)
        {
            if (Accept(t))
            {
                lastInsertStart = duration;
                Add(t, null, duration);
                duration += (float)t.FullDuration;
            }
            return this;
        }

        /// <summary>Adds a tween at the start of the last appended, joined or inserted one.</summary>
        public Sequence Join(Tween t)
        {
            if (Accept(t))
            {
                Add(t, null, lastInsertStart);
                Stretch(lastInsertStart + t.FullDuration);
            }
            return this;
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            if (Accept(t))
            {
                lastInsertStart = atPosition;
                Add(t, null, atPosition);
                Stretch(atPosition + t.FullDuration);
            }
            return this;
        }

        /// <summary>Adds a tween at the start, moving everything else later by its length.</summary>
        public Sequence Prepend(Tween t)
        {
            if (Accept(t))
            {
                double length = t.FullDuration;
                Shift(length);
                items.Insert(0, new Item { tween = t, start = 0 });
                t.owner = this;
                lastInsertStart = 0;
                duration += (float)length;
            }
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            if (Editable())
            {
                duration += interval;
            }
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            if (Editable())
            {
                Shift(interval);
                duration += interval;
            }
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            if (Editable() && callback != null)
            {
                Add(null, callback, duration);
            }
            return this;
        }

        public Sequence PrependCallback(TweenCallback callback)
        {
            if (Editable() && callback != null)
            {
                items.Insert(0, new Item { callback = callback, start = 0 });
            }
            return this;
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            if (Editable() && callback != null)
            {
                Add(null, callback, atPosition);
                Stretch(atPosition);
            }
            return this;
        }

        bool Editable()
        {
            if (!active || started)
            {
                Debug.LogWarning("DOTween stand-in: a sequence can only be changed before it starts");
                return false;
            }
            return true;
        }

        bool Accept(Tween t)
        {
            if (!Editable())
            {
                return false;
            }
            if (t == null || t == this || !t.active || t.owner != null || t.started)
            {
                Debug.LogWarning("DOTween stand-in: this tween cannot go into a sequence (null, killed, started or already nested)");
                return false;
            }
            return true;
        }

        void Add(Tween t, TweenCallback cb, double start)
        {
            items.Add(new Item { tween = t, callback = cb, start = start });
            if (t != null)
            {
                t.owner = this;
            }
        }

        void Stretch(double end)
        {
            if (end > duration)
            {
                duration = (float)end;
            }
        }

        void Shift(double by)
        {
            foreach (Item item in items)
            {
                item.start += by;
            }
        }

        internal override void Startup()
        {
        }

        internal override void ApplyAt(double loopTime, int loopIndex)
        {
            if (loopIndex != currentLoop)
            {
                if (currentLoop >= 0)
                {
                    Rewind();
                }
                currentLoop = loopIndex;
            }
            foreach (Item item in items.ToArray())
            {
                if (!active)
                {
                    return;
                }
                double local = loopTime - item.start;
                if (local < -1e-6)
                {
                    continue;
                }
                if (item.callback != null)
                {
                    if (!item.done)
                    {
                        item.done = true;
                        Fire(item.callback);
                    }
                    continue;
                }
                GotoChild(item, local);
            }
        }

        /// <summary>Puts a nested tween at its local time: delay, start, values, end once a loop.</summary>
        static void GotoChild(Item item, double local)
        {
            Tween child = item.tween;
            if (!child.active || local < child.delay - 1e-6)
            {
                return;
            }
            if (!child.TryStartup())
            {
                return;
            }
            double t = local - child.delay;
            int loopsInside = child.loops < 0 ? 1 : child.loops;
            double total = child.duration * (double)loopsInside;
            if (t >= total - 1e-6)
            {
                if (!item.done)
                {
                    item.done = true;
                    if (child.TryApply(child.duration, loopsInside - 1))
                    {
                        Fire(child.onUpdate);
                        Fire(child.onStepComplete);
                        child.complete = true;
                        Fire(child.onComplete);
                    }
                }
                return;
            }
            int loop = child.duration > 0f ? (int)System.Math.Floor(t / child.duration) : 0;
            if (child.TryApply(t - loop * (double)child.duration, loop))
            {
                Fire(child.onUpdate);
            }
        }

        /// <summary>A new loop of a Restart sequence: everything back to its start values.</summary>
        void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                Item item = items[i];
                item.done = false;
                Tween child = item.tween;
                if (child != null && child.active && child.started)
                {
                    child.complete = false;
                    child.TryApply(0, 0);
                }
            }
        }

        internal override void DoKill(bool completeFirst, bool fireKill = true)
        {
            if (!active)
            {
                return;
            }
            base.DoKill(completeFirst, fireKill);
            foreach (Item item in items)
            {
                if (item.tween != null && item.tween.active)
                {
                    item.tween.DoKill(false);
                }
            }
        }
    }
}
