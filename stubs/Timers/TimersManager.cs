// Stand-in for the "Timers" asset (TimersManager): delayed and repeating calls tied to an owner.
// Not the real package: timers run on game time from the TimersManager's Update, and a timer whose
// owner is a destroyed Unity object dies with it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class TimersManager : MonoBehaviour
{
    sealed class Entry
    {
        public object owner;
        public double interval;
        public double due;
        public UnityAction action;
        public bool loop;
    }

    const double Epsilon = 1e-4;

    static readonly List<Entry> timers = new List<Entry>();
    static TimersManager driver;

    /// <summary>Calls <paramref name="action"/> once, <paramref name="seconds"/> of game time from now.</summary>
    public static void SetTimer(object owner, float seconds, UnityAction action)
    {
        Add(owner, seconds, action, false);
    }

    /// <summary>Calls <paramref name="action"/> every <paramref name="interval"/> seconds of game time until its owner dies.</summary>
    public static void SetLoopableTimer(object owner, float interval, UnityAction action)
    {
        Add(owner, interval, action, true);
    }

    static void Add(object owner, float seconds, UnityAction action, bool loop)
    {
        if (action == null)
        {
            return;
        }
        EnsureDriver();
        double interval = seconds < 0f ? 0.0 : seconds;
        timers.Add(new Entry { owner = owner, interval = interval, due = Time.time + interval, action = action, loop = loop });
    }

    static void EnsureDriver()
    {
        if (driver == null)
        {
            TimersManager found = FindObjectOfType<TimersManager>();
            if (found != null)
            {
                driver = found;
            }
        }
        if (driver == null)
        {
            if (!ReferenceEquals(driver, null))
            {
                // Every manager was destroyed (a new engine boot destroys every object): the
                // timers they ran are gone with them.
                timers.Clear();
            }
            GameObject go = new GameObject("TimersManager");
            DontDestroyOnLoad(go);
            driver = go.AddComponent<TimersManager>();
        }
    }

    void Awake()
    {
        if (driver == null)
        {
            driver = this;
        }
    }

    void Update()
    {
        // Several managers may exist (one the game added, one made for an early timer): the
        // first alive one runs the timers, once a frame.
        if (driver == null)
        {
            driver = this;
        }
        if (driver != this)
        {
            return;
        }
        double now = Time.time;
        foreach (Entry timer in timers.ToArray())
        {
            if (!timers.Contains(timer))
            {
                continue;
            }
            if (OwnerGone(timer.owner))
            {
                timers.Remove(timer);
                continue;
            }
            if (now + Epsilon < timer.due)
            {
                continue;
            }
            if (timer.loop && timer.interval > 0.0)
            {
                while (timer.due <= now + Epsilon)
                {
                    timer.due += timer.interval;
                }
            }
            else
            {
                timers.Remove(timer);
            }
            try
            {
                timer.action();
            }
            catch (System.Exception e)
            {
                // One timer's error is logged; the other timers still run this frame.
                Debug.LogError("TimersManager stand-in: a timer threw: " + e);
            }
        }
    }

    static bool OwnerGone(object owner)
    {
        return owner is Object o && o.destroyed;
    }
}
