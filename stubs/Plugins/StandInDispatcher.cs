// Part of the SDK stand-ins (not a stand-in for any one SDK): the hidden object through which the
// Facebook, store and ad stand-ins answer on a later frame, as the real services answer
// asynchronously. An answer queued during frame N runs in the dispatcher's Update of frame N+1
// or later.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandInSupport
{
    internal static class StandInDispatcher
    {
        sealed class Pending
        {
            public int frame;
            public string what;
            public Action action;
        }

        static readonly List<Pending> pending = new List<Pending>();
        static DispatcherRunner runner;

        /// <summary>Runs <paramref name="action"/> in a later frame than this one.</summary>
        internal static void NextFrame(string what, Action action)
        {
            if (action == null)
            {
                return;
            }
            EnsureRunner();
            pending.Add(new Pending { frame = Time.frameCount, what = what, action = action });
        }

        static void EnsureRunner()
        {
            // A new engine boot destroys every object, this one too: make it again when needed.
            if (runner == null)
            {
                if (!ReferenceEquals(runner, null))
                {
                    // The old runner was destroyed with its world; its answers are not delivered.
                    pending.Clear();
                }
                GameObject go = new GameObject("[SDK stand-ins]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DispatcherRunner>();
            }
        }

        internal static void Tick(DispatcherRunner caller)
        {
            if (caller != runner)
            {
                return;
            }
            int frame = Time.frameCount;
            List<Pending> due = pending.FindAll(p => p.frame < frame);
            pending.RemoveAll(p => p.frame < frame);
            foreach (Pending p in due)
            {
                try
                {
                    p.action();
                }
                catch (Exception e)
                {
                    // The answer went into game code that threw; as Unity does with a callback
                    // from a plugin, the error is logged and the frame goes on.
                    Debug.LogError("SDK stand-in: game code called back for '" + p.what + "' threw: " + e);
                }
            }
        }
    }

    internal sealed class DispatcherRunner : MonoBehaviour
    {
        void Update()
        {
            StandInDispatcher.Tick(this);
        }
    }
}
