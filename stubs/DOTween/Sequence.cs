// Stand-in for DOTween's Sequence: a timeline of tweens one after another. Not the real library:
// each frame the sequence moves its play head and puts every tween in it at its own local time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Plays appended tweens one after another: Append starts each at the sequence's length so far
    /// and adds that tween's full duration. Each frame ApplyAt puts every child whose start has
    /// passed at its local time. When a loop ends, a child is set to its end and completes once.
    /// When a new loop begins, children are reset to their start values, last child first. Killing
    /// the sequence kills its children.
    /// </summary>
    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public Tween tween;
            public double start;
            public bool done;
        }

        readonly List<Item> items = new List<Item>();
        int currentLoop = -1;

        internal Sequence()
        {
        }

        /// <summary>Adds a tween after everything already in the sequence.</summary>
        public Sequence Append(Tween t)
        {
            if (!active || started || t == null || t == this || !t.active || t.owner != null || t.started)
            {
                Debug.LogWarning("DOTween stand-in: this tween cannot go into this sequence (null, killed, started or already nested, or the sequence has started)");
                return this;
            }
            items.Add(new Item { tween = t, start = duration });
            t.owner = this;
            duration += (float)t.FullDuration;
            return this;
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
                if (child.active && child.started)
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
                if (item.tween.active)
                {
                    item.tween.DoKill(false);
                }
            }
        }
    }
}
