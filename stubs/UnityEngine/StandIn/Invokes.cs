// Stand-in engine part (not a Unity type): the timers behind MonoBehaviour.Invoke, on game time. They
// are cancelled when their behaviour is destroyed.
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
            internal bool cancelled;
        }

        private static readonly List<Entry> entries = new List<Entry>();

        internal static void Reset()
        {
            entries.Clear();
        }

        internal static void Add(MonoBehaviour owner, string method, float delay)
        {
            entries.Add(new Entry { owner = owner, method = method, due = Time.timeAsDouble + System.Math.Max(0f, delay) });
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
                e.cancelled = true;
                if (!Messages.CallByName(e.owner, e.method))
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
            }
            entries.RemoveAll(e => e.cancelled);
        }
    }
}
