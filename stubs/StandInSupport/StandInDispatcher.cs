// Part of the SDK stand-ins (not a stand-in for any one SDK): the queue through which the
// Facebook, store and ad stand-ins answer on a later frame, as the real services answer
// asynchronously. An answer queued during frame N runs in its runner's Update of frame N+1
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
        static StandInRunner runner;

        /// <summary>Runs <paramref name="action"/> in a later frame than this one.</summary>
        internal static void NextFrame(string what, Action action)
        {
            if (action == null)
            {
                return;
            }
            // Answers queued by a world a new boot destroyed are not delivered.
            StandInRunner.Ensure(ref runner, "[SDK stand-ins]", Tick, pending.Clear);
            pending.Add(new Pending { frame = Time.frameCount, what = what, action = action });
        }

        static void Tick()
        {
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
}
