// Stand-in for UnityEngine.Animation (the legacy animation component): records Play/Stop/Sample; clips
// finish at once (isPlaying is false).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public sealed class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public float time { get; set; }
        public float normalizedTime { get; set; }
        public float speed { get; set; } = 1f;
        public float length { get { return clip == null ? 0f : clip.length; } }
        public bool enabled { get; set; }
        public float weight { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        [SerializeField] private AnimationClip m_Clip;
        [SerializeField] private bool m_PlayAutomatically = true;

        private readonly List<string> calls = new List<string>();
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public bool playAutomatically { get { return m_PlayAutomatically; } set { m_PlayAutomatically = value; } }
        public WrapMode wrapMode { get; set; }
        public bool isPlaying { get { return false; } }

        // Everything the component was told, oldest first.
        public IReadOnlyList<string> Calls { get { return calls; } }

        public AnimationState this[string name]
        {
            get { return State(name); }
        }

        private AnimationState State(string name)
        {
            AnimationState s;
            if (!states.TryGetValue(name, out s))
            {
                s = new AnimationState { name = name, clip = m_Clip != null && m_Clip.name == name ? m_Clip : null };
                states[name] = s;
            }
            return s;
        }

        public bool Play()
        {
            calls.Add("Play");
            return true;
        }

        public bool Play(string animation)
        {
            calls.Add("Play " + animation);
            return true;
        }

        public bool Play(PlayMode mode)
        {
            return Play();
        }

        public bool Play(string animation, PlayMode mode)
        {
            return Play(animation);
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public void Stop()
        {
            calls.Add("Stop");
        }

        public void Stop(string name)
        {
            calls.Add("Stop " + name);
        }

        public void Sample()
        {
            calls.Add("Sample");
        }

        public bool IsPlaying(string name)
        {
            return false;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            State(newName).clip = clip;
        }

        public void RemoveClip(string clipName)
        {
            states.Remove(clipName);
        }

        public int GetClipCount()
        {
            return states.Count;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<AnimationState>(states.Values).GetEnumerator();
        }
    }
}
