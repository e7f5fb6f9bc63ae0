// Stand-in for the Spine runtime (Spine, Spine.Unity): skeleton animation components. Not the real
// runtime: no skeleton data exists here, so an animation has no length. SetAnimation records what
// was asked, and the track entry completes on the component's next frame update after it started.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public Animation(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>One animation playing (or queued) on a track.</summary>
    public class TrackEntry
    {
        internal int startFrame = -1;
        internal bool completedOnce;

        public Animation Animation { get; internal set; }
        public int TrackIndex { get; internal set; }
        public bool Loop { get; set; }

        public event AnimationState.TrackEntryDelegate Start;
        public event AnimationState.TrackEntryDelegate End;
        public event AnimationState.TrackEntryDelegate Complete;

        internal void OnStart() { Start?.Invoke(this); }
        internal void OnEnd() { End?.Invoke(this); }
        internal void OnComplete() { Complete?.Invoke(this); }

        public override string ToString()
        {
            return Animation == null ? "<none>" : Animation.Name;
        }
    }

    /// <summary>
    /// The tracks of one skeleton. SetAnimation replaces a track's animation (the old one ends);
    /// AddAnimation queues one after it. An entry completes the frame after it starts (once, also
    /// when looping, since there is no length to loop by); a queued one then starts.
    /// </summary>
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate End;
        public event TrackEntryDelegate Complete;

        readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
        readonly Dictionary<int, Queue<TrackEntry>> queued = new Dictionary<int, Queue<TrackEntry>>();
        readonly string owner;

        internal AnimationState(string owner)
        {
            this.owner = owner;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = NewEntry(trackIndex, animationName, loop);
            Queue<TrackEntry> waiting;
            if (queued.TryGetValue(trackIndex, out waiting))
            {
                waiting.Clear();
            }
            EndCurrent(trackIndex);
            Begin(entry);
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            // There is no length to wait out, so the delay after the one before is not kept.
            TrackEntry entry = NewEntry(trackIndex, animationName, loop);
            TrackEntry playing;
            if (!current.TryGetValue(trackIndex, out playing) || playing == null)
            {
                Begin(entry);
                return entry;
            }
            Queue<TrackEntry> waiting;
            if (!queued.TryGetValue(trackIndex, out waiting))
            {
                waiting = new Queue<TrackEntry>();
                queued[trackIndex] = waiting;
            }
            waiting.Enqueue(entry);
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return current.TryGetValue(trackIndex, out entry) ? entry : null;
        }

        public void ClearTrack(int trackIndex)
        {
            Queue<TrackEntry> waiting;
            if (queued.TryGetValue(trackIndex, out waiting))
            {
                waiting.Clear();
            }
            EndCurrent(trackIndex);
        }

        public void ClearTracks()
        {
            foreach (int track in new List<int>(current.Keys))
            {
                ClearTrack(track);
            }
        }

        /// <summary>Called by the owning component once a frame.</summary>
        internal void Update()
        {
            int frame = Time.frameCount;
            foreach (int track in new List<int>(current.Keys))
            {
                TrackEntry entry;
                if (!current.TryGetValue(track, out entry) || entry == null || entry.completedOnce || entry.startFrame >= frame)
                {
                    continue;
                }
                entry.completedOnce = true;
                entry.OnComplete();
                Complete?.Invoke(entry);
                Queue<TrackEntry> waiting;
                if (current.TryGetValue(track, out entry) && entry != null && entry.completedOnce
                    && queued.TryGetValue(track, out waiting) && waiting.Count > 0)
                {
                    EndCurrent(track);
                    Begin(waiting.Dequeue());
                }
            }
        }

        TrackEntry NewEntry(int trackIndex, string animationName, bool loop)
        {
            return new TrackEntry { Animation = new Animation(animationName), TrackIndex = trackIndex, Loop = loop };
        }

        void Begin(TrackEntry entry)
        {
            entry.startFrame = Time.frameCount;
            current[entry.TrackIndex] = entry;
            UnityStandIn.SpineStandIn.Record(owner, entry);
            entry.OnStart();
            Start?.Invoke(entry);
        }

        void EndCurrent(int trackIndex)
        {
            TrackEntry old;
            if (current.TryGetValue(trackIndex, out old) && old != null)
            {
                current.Remove(trackIndex);
                old.OnEnd();
                End?.Invoke(old);
            }
        }
    }
}

namespace Spine.Unity
{
    /// <summary>A skeleton in the world; its AnimationState moves on in its Update.</summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        AnimationState state;

        public AnimationState AnimationState
        {
            get
            {
                if (state == null)
                {
                    state = new AnimationState(name);
                }
                return state;
            }
        }

        void Update()
        {
            if (state != null)
            {
                state.Update();
            }
        }
    }

    /// <summary>A skeleton drawn in the UI; its AnimationState moves on in its Update.</summary>
    public class SkeletonGraphic : MonoBehaviour
    {
        AnimationState state;

        public AnimationState AnimationState
        {
            get
            {
                if (state == null)
                {
                    state = new AnimationState(name);
                }
                return state;
            }
        }

        void Update()
        {
            if (state != null)
            {
                state.Update();
            }
        }
    }
}

namespace UnityStandIn
{
    /// <summary>Test view of the Spine stand-in: every animation started, in order.</summary>
    public static class SpineStandIn
    {
        public sealed class Played
        {
            public string Object;
            public int Track;
            public string Animation;
            public bool Loop;

            public override string ToString()
            {
                return Object + ":" + Track + ":" + Animation + (Loop ? " (loop)" : string.Empty);
            }
        }

        static readonly List<Played> played = new List<Played>();

        /// <summary>Each animation that started on any skeleton (object name, track, name, loop).</summary>
        public static IList<Played> Started
        {
            get { return played.AsReadOnly(); }
        }

        public static void Clear()
        {
            played.Clear();
        }

        internal static void Record(string owner, Spine.TrackEntry entry)
        {
            played.Add(new Played { Object = owner, Track = entry.TrackIndex, Animation = entry.Animation.Name, Loop = entry.Loop });
        }
    }
}
