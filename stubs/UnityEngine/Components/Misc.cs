// Stand-ins for the remaining engine components the game names: AudioSource and AudioListener (record
// what they play), Rigidbody2D (MovePosition moves the transform), Collider2D and its kinds (hold their
// settings), AndroidJavaClass/AndroidJavaObject (calls recorded, defaults returned).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private float m_Pitch = 1f;
        [SerializeField] private bool m_Loop;
        [SerializeField] private bool m_Mute;
        [SerializeField] private bool m_PlayOnAwake = true;

        private readonly List<string> played = new List<string>();
        private bool playing;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public bool isPlaying { get { return playing && m_Loop; } }
        public float time { get; set; }
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;

        // The names of the clips played, oldest first.
        public IReadOnlyList<string> Played { get { return played; } }

        public void Play()
        {
            playing = true;
            played.Add(m_Clip == null ? "" : m_Clip.name);
        }

        public void Play(ulong delay)
        {
            Play();
        }

        public void PlayDelayed(float delay)
        {
            Play();
        }

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip == null ? "" : clip.name);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            PlayOneShot(clip);
        }

        public void Stop()
        {
            playing = false;
        }

        public void Pause()
        {
            playing = false;
        }

        public void UnPause()
        {
            playing = true;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2
    }

    public sealed class Rigidbody2D : Component
    {
        [SerializeField] private float m_GravityScale = 1f;
        [SerializeField] private RigidbodyType2D m_BodyType;

        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get { return m_GravityScale; } set { m_GravityScale = value; } }
        public RigidbodyType2D bodyType { get { return m_BodyType; } set { m_BodyType = value; } }
        public bool isKinematic { get { return m_BodyType == RigidbodyType2D.Kinematic; } set { m_BodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; } }
        public bool simulated { get; set; } = true;
        public float mass { get; set; } = 1f;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set { transform.eulerAngles = new Vector3(0f, 0f, value); }
        }

        public void MovePosition(Vector2 position)
        {
            this.position = position;
        }

        public void MoveRotation(float angle)
        {
            rotation = angle;
        }

        public void AddForce(Vector2 force)
        {
        }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
        }
    }

    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    public class Collider2D : Behaviour
    {
        [SerializeField] private bool m_IsTrigger;
        [SerializeField] private Vector2 m_Offset;

        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        public Vector2 offset { get { return m_Offset; } set { m_Offset = value; } }
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        public bool OverlapPoint(Vector2 point)
        {
            return false;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Size = Vector2.one;

        public Vector2 size { get { return m_Size; } set { m_Size = value; } }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        [SerializeField] private float m_Radius = 0.5f;

        public float radius { get { return m_Radius; } set { m_Radius = value; } }
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];
    }

    // Stand-in for UnityEngine.AndroidJavaObject: calls are recorded (UnityStandIn.AndroidCalls) and
    // return default values; there is no Java.
    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            UnityStandIn.AndroidCalls.Record(className, "<new>", args);
        }

        public void Call(string methodName, params object[] args)
        {
            UnityStandIn.AndroidCalls.Record(className, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            UnityStandIn.AndroidCalls.Record(className, methodName, args);
            return Default<T>(methodName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            UnityStandIn.AndroidCalls.Record(className, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            UnityStandIn.AndroidCalls.Record(className, methodName, args);
            return Default<T>(methodName);
        }

        public T Get<T>(string fieldName)
        {
            UnityStandIn.AndroidCalls.Record(className, "get " + fieldName, new object[0]);
            return Default<T>(fieldName);
        }

        public void Set<T>(string fieldName, T value)
        {
            UnityStandIn.AndroidCalls.Record(className, "set " + fieldName, new object[] { value });
        }

        public T GetStatic<T>(string fieldName)
        {
            UnityStandIn.AndroidCalls.Record(className, "get " + fieldName, new object[0]);
            return Default<T>(fieldName);
        }

        public void SetStatic<T>(string fieldName, T value)
        {
            UnityStandIn.AndroidCalls.Record(className, "set " + fieldName, new object[] { value });
        }

        // Java objects asked for come back as further stand-ins, so chained calls work.
        private T Default<T>(string member)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(className + "." + member);
            if (typeof(T) == typeof(string))
                return (T)(object)"";
            return default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }
    }
}
