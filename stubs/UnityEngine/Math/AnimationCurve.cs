// Stand-ins for UnityEngine.AnimationCurve and Keyframe: a curve through keys, evaluated by straight
// lines between them (clamped at the ends; 0 with no keys).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        [SerializeField] private float m_Time;
        [SerializeField] private float m_Value;

        public Keyframe(float time, float value)
        {
            m_Time = time;
            m_Value = value;
        }

        public float time { get { return m_Time; } }
        public float value { get { return m_Value; } }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private List<Keyframe> m_Keys = new List<Keyframe>();

        public AnimationCurve(params Keyframe[] keys)
        {
            if (keys != null)
                m_Keys.AddRange(keys);
            Sort();
        }

        public AnimationCurve()
        {
        }

        public int length
        {
            get { return m_Keys.Count; }
        }

        public float Evaluate(float time)
        {
            if (m_Keys.Count == 0)
                return 0f;
            if (time <= m_Keys[0].time)
                return m_Keys[0].value;
            Keyframe last = m_Keys[m_Keys.Count - 1];
            if (time >= last.time)
                return last.value;
            for (int i = 1; i < m_Keys.Count; i++)
            {
                Keyframe a = m_Keys[i - 1];
                Keyframe b = m_Keys[i];
                if (time <= b.time)
                {
                    float span = b.time - a.time;
                    float t = span <= 0f ? 1f : (time - a.time) / span;
                    return a.value + (b.value - a.value) * t;
                }
            }
            return last.value;
        }

        private void Sort()
        {
            m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
        }
    }
}
