// Part of the SDK stand-ins (not a stand-in for any one SDK): the hidden object whose Update moves
// a stand-in on once a frame (the DOTween tweens, the answers that come on a later frame).
using System;
using UnityEngine;

namespace StandInSupport
{
    internal sealed class StandInRunner : MonoBehaviour
    {
        Action tick;

        void Update()
        {
            tick();
        }

        /// <summary>
        /// Makes the runner, a DontDestroyOnLoad object named <paramref name="name"/> that calls
        /// <paramref name="tick"/> each frame, unless it is alive. A new engine boot destroys every
        /// object, this one too: what it ran died with it, so <paramref name="reset"/> runs before
        /// it is made again.
        /// </summary>
        internal static void Ensure(ref StandInRunner runner, string name, Action tick, Action reset)
        {
            if (runner != null)
            {
                return;
            }
            if (!ReferenceEquals(runner, null))
            {
                reset();
            }
            GameObject go = new GameObject(name);
            DontDestroyOnLoad(go);
            runner = go.AddComponent<StandInRunner>();
            runner.tick = tick;
        }
    }
}
