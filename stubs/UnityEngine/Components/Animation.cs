// Stand-in for UnityEngine.Animation (the legacy animation component): it hands out a state for each
// clip name asked for (holding the time set on it) and enumerates those states; Sample draws nothing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationState
    {
        public float time { get; set; }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s))
                {
                    s = new AnimationState();
                    states[name] = s;
                }
                return s;
            }
        }

        public void Sample()
        {
        }

        public IEnumerator GetEnumerator()
        {
            return new List<AnimationState>(states.Values).GetEnumerator();
        }
    }
}
