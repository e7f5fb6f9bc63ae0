// Stand-in for UnityEngine.Animator: records what it is told (triggers, bools, ints, floats, Play).
// GetCurrentAnimatorStateInfo gives the state last played with Play, else "Idle", with
// normalizedTime 1 (finished).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly string stateName;
        private readonly float time;
        private readonly float clipLength;

        internal AnimatorStateInfo(string stateName, float normalizedTime, float length)
        {
            this.stateName = stateName ?? "Idle";
            time = normalizedTime;
            clipLength = length;
        }

        // The state's name, or "Layer.Name" / a name ending with "." + the state's name.
        public bool IsName(string name)
        {
            string own = stateName ?? "Idle";
            return name == own || name.EndsWith("." + own, System.StringComparison.Ordinal);
        }

        public bool IsTag(string tag)
        {
            return false;
        }

        public float normalizedTime { get { return time; } }
        public float length { get { return clipLength; } }
        public float speed { get { return 1f; } }
        public bool loop { get { return false; } }
        public int shortNameHash { get { return Animator.StringToHash(stateName ?? "Idle"); } }
        public int fullPathHash { get { return Animator.StringToHash("Base Layer." + (stateName ?? "Idle")); } }
        public int nameHash { get { return fullPathHash; } }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public enum AnimatorUpdateMode
    {
        Normal = 0,
        AnimatePhysics = 1,
        UnscaledTime = 2
    }

    public enum AnimatorCullingMode
    {
        AlwaysAnimate = 0,
        CullUpdateTransforms = 1,
        CullCompletely = 2
    }

    public class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController m_Controller;

        private readonly List<string> calls = new List<string>();
        private readonly HashSet<string> triggers = new HashSet<string>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private string playedState;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        public float speed { get; set; } = 1f;
        public AnimatorUpdateMode updateMode { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public bool applyRootMotion { get; set; }
        public bool isInitialized { get { return true; } }
        public int layerCount { get { return 1; } }

        // Everything the animator was told, oldest first ("SetTrigger show", "Play Idle", ...).
        public IReadOnlyList<string> Calls { get { return calls; } }

        // The state last started with Play (null if none).
        public string PlayedState { get { return playedState; } }

        // Whether a trigger is set and not reset.
        public bool IsTriggerSet(string name)
        {
            return triggers.Contains(name);
        }

        public void SetTrigger(string name)
        {
            calls.Add("SetTrigger " + name);
            triggers.Add(name);
        }

        public void SetTrigger(int id)
        {
            SetTrigger("#" + id);
        }

        public void ResetTrigger(string name)
        {
            calls.Add("ResetTrigger " + name);
            triggers.Remove(name);
        }

        public void ResetTrigger(int id)
        {
            ResetTrigger("#" + id);
        }

        public void SetBool(string name, bool value)
        {
            calls.Add("SetBool " + name + " " + value);
            bools[name] = value;
        }

        public void SetBool(int id, bool value)
        {
            SetBool("#" + id, value);
        }

        public bool GetBool(string name)
        {
            bool v;
            return bools.TryGetValue(name, out v) && v;
        }

        public bool GetBool(int id)
        {
            return GetBool("#" + id);
        }

        public void SetInteger(string name, int value)
        {
            calls.Add("SetInteger " + name + " " + value);
            ints[name] = value;
        }

        public void SetInteger(int id, int value)
        {
            SetInteger("#" + id, value);
        }

        public int GetInteger(string name)
        {
            int v;
            return ints.TryGetValue(name, out v) ? v : 0;
        }

        public void SetFloat(string name, float value)
        {
            calls.Add("SetFloat " + name + " " + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            floats[name] = value;
        }

        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            SetFloat(name, value);
        }

        public void SetFloat(int id, float value)
        {
            SetFloat("#" + id, value);
        }

        public float GetFloat(string name)
        {
            float v;
            return floats.TryGetValue(name, out v) ? v : 0f;
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, 0f);
        }

        public void Play(string stateName, int layer)
        {
            Play(stateName, layer, 0f);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            calls.Add("Play " + stateName);
            playedState = stateName;
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
        {
            Play("#" + stateNameHash, layer, normalizedTime);
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            Play(stateName);
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer)
        {
            Play(stateName);
        }

        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration)
        {
            Play(stateName);
        }

        public void Rebind()
        {
            calls.Add("Rebind");
        }

        public void Update(float deltaTime)
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(playedState, 1f, 0f);
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(playedState, 0f, 0f);
        }

        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return new AnimatorClipInfo[0];
        }

        public static int StringToHash(string name)
        {
            // A stable hash (FNV-1a), the same in every run.
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name ?? "")
                    h = (h ^ c) * 16777619;
                return (int)h;
            }
        }
    }
}
