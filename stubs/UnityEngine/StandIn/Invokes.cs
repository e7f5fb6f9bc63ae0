// Stand-in engine part (not a Unity type): the timers behind MonoBehaviour.Invoke and InvokeRepeating,
// on game time. They are cancelled when their behaviour is destroyed.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandIn
{
    internal static class Invokes
    {
        private sealed class Entry
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float rate;
            internal bool cancelled;
        }

        private static readonly List<Entry> entries = new List<Entry>();

        internal static void Reset()
        {
            entries.Clear();
        }

        internal static void Add(MonoBehaviour owner, string method, float delay, float rate)
        {
            entries.Add(new Entry { owner = owner, method = method, due = Time.timeAsDouble + System.Math.Max(0f, delay), rate = rate });
        }

        internal static void Cancel(MonoBehaviour owner, string method)
        {
            foreach (Entry e in entries)
            {
                if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method))
                    e.cancelled = true;
            }
            entries.RemoveAll(e => e.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (Entry e in entries)
            {
                if (!e.cancelled && ReferenceEquals(e.owner, owner) && (method == null || e.method == method))
                    return true;
            }
            return false;
        }

        // The frame's Invoke phase: calls what is due.
        internal static void Run()
        {
            double now = Time.timeAsDouble + 1e-9;
            foreach (Entry e in entries.ToArray())
            {
                if (e.cancelled)
                    continue;
                if (Object.IsNull(e.owner))
                {
                    e.cancelled = true;
                    continue;
                }
                if (e.due > now)
                    continue;
                if (e.rate > 0f)
                    e.due += e.rate;
                else
                    e.cancelled = true;
                if (!Messages.CallByName(e.owner, e.method))
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                    e.cancelled = true;
                }
            }
            entries.RemoveAll(e => e.cancelled);
        }
    }
}
