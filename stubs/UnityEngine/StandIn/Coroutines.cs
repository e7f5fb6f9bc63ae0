// Stand-in engine part (not a Unity type): runs coroutines. A coroutine runs at once up to its first
// yield; what it yields decides when it goes on (next frame, game seconds, end of frame, another
// coroutine, an async operation, a custom instruction). A yielded IEnumerator runs as a child and the
// parent goes on when it ends. Coroutines stop when their object is deactivated or destroyed.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    /// <summary>
    /// Keeps a static list of running coroutines, each a stack of enumerators whose top is the one
    /// being stepped. Start pushes the routine and calls Advance at once. Advance steps the top
    /// enumerator until SetWait records something to wait for, pushing yielded IEnumerators as
    /// children and popping ended ones. The per-frame RunFrame and RunEndOfFrame passes check Ready
    /// and resume coroutines whose wait is over. Finish marks a coroutine done, removes it, and
    /// resumes those waiting on it; Reset marks every running one finished. WaitForFixedUpdate
    /// resumes on the next frame here, unlike Unity, which resumes it after the next FixedUpdate
    /// physics step.
    /// </summary>
    internal enum WaitKind
    {
        None,
        NextFrame,
        Seconds,
        EndOfFrame,
        Custom,
        Coroutine,
        Async
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();

        internal static void Reset()
        {
            foreach (Coroutine c in running)
                c.finished = true;
            running.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (Object.IsNull(owner))
                return null;
            if (!owner.gameObject.activeInHierarchy || owner.gameObject.isAsset)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            running.Add(c);
            Advance(c);
            return c;
        }

        // Runs the coroutine until it yields something to wait for, or ends.
        private static void Advance(Coroutine c)
        {
            c.wait = WaitKind.None;
            while (!c.finished)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, c.owner);
                    Finish(c);
                    return;
                }
                if (c.finished)
                    return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        Finish(c);
                        return;
                    }
                    continue;
                }
                if (SetWait(c, top.Current))
                    return;
            }
        }

        // Returns true if the coroutine must wait; false to go on at once.
        private static bool SetWait(Coroutine c, object y)
        {
            c.yieldFrame = Time.frameCount;
            c.waitFor = null;
            if (y == null || y is WaitForFixedUpdate)
            {
                c.wait = WaitKind.NextFrame;
                return true;
            }
            WaitForSeconds seconds = y as WaitForSeconds;
            if (seconds != null)
            {
                c.wait = WaitKind.Seconds;
                c.resumeAt = Time.timeAsDouble + seconds.seconds;
                return true;
            }
            if (y is WaitForEndOfFrame)
            {
                c.wait = WaitKind.EndOfFrame;
                return true;
            }
            CustomYieldInstruction custom = y as CustomYieldInstruction;
            if (custom != null)
            {
                bool keep;
                try
                {
                    keep = custom.keepWaiting;
                }
                catch (Exception e)
                {
                    Debug.LogException(e, c.owner);
                    Finish(c);
                    return true;
                }
                if (!keep)
                    return false;
                c.wait = WaitKind.Custom;
                c.waitFor = custom;
                return true;
            }
            Coroutine other = y as Coroutine;
            if (other != null)
            {
                if (other.finished)
                    return false;
                c.wait = WaitKind.Coroutine;
                c.waitFor = other;
                return true;
            }
            AsyncOperation op = y as AsyncOperation;
            if (op != null)
            {
                if (op.isDone)
                    return false;
                c.wait = WaitKind.Async;
                c.waitFor = op;
                return true;
            }
            IEnumerator nested = y as IEnumerator;
            if (nested != null)
            {
                c.stack.Push(nested);
                return false;
            }
            // Anything else (a number, an object) waits one frame, as Unity does.
            c.wait = WaitKind.NextFrame;
            return true;
        }

        private static void Finish(Coroutine c)
        {
            if (c.finished)
                return;
            c.finished = true;
            c.stack.Clear();
            running.Remove(c);
            // Coroutines waiting for this one go on at once.
            foreach (Coroutine w in running.ToArray())
            {
                if (!w.finished && w.wait == WaitKind.Coroutine && w.waitFor == c && OwnerAlive(w))
                    Advance(w);
            }
        }

        private static bool OwnerAlive(Coroutine c)
        {
            return !Object.IsNull(c.owner) && c.owner.gameObject.activeInHierarchy;
        }

        private static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitKind.NextFrame:
                    return Time.frameCount > c.yieldFrame;
                case WaitKind.Seconds:
                    return Time.frameCount > c.yieldFrame && Time.timeAsDouble + 1e-9 >= c.resumeAt;
                case WaitKind.Custom:
                    return Time.frameCount > c.yieldFrame && !((CustomYieldInstruction)c.waitFor).keepWaiting;
                case WaitKind.Coroutine:
                    return ((Coroutine)c.waitFor).finished;
                case WaitKind.Async:
                    return ((AsyncOperation)c.waitFor).isDone;
                default:
                    return false;
            }
        }

        // The frame's coroutine phase (after Update and the Invoke timers).
        internal static void RunFrame()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.finished)
                    continue;
                if (!OwnerAlive(c))
                {
                    Finish(c);
                    continue;
                }
                bool ready;
                try
                {
                    ready = Ready(c);
                }
                catch (Exception e)
                {
                    Debug.LogException(e, c.owner);
                    Finish(c);
                    continue;
                }
                if (ready)
                    Advance(c);
            }
        }

        // The end-of-frame phase: coroutines that yielded WaitForEndOfFrame before it began.
        internal static void RunEndOfFrame()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.finished || c.wait != WaitKind.EndOfFrame)
                    continue;
                if (!OwnerAlive(c))
                {
                    Finish(c);
                    continue;
                }
                Advance(c);
            }
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.owner, owner))
                Finish(routine);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (ReferenceEquals(c.owner, owner))
                    Finish(c);
            }
        }
    }
}
